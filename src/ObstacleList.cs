/*
 * Supplies fixed lookup tables of bools, obstacle types and row patterns. Each getter clears its
 * own backing list, refills it with the same literal values and returns that same list instance.
 * So repeated calls never grow a list, and a list kept from an earlier call is overwritten in
 * place by the next call to the same getter. No table reads another table or any other state, so
 * the getters can be called in any order.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObstacleList : MonoBehaviour {

    /// <summary>
    /// Each getter owns exactly one of these backing lists and returns it directly.
    /// </summary>
    private List<bool> singleList = new List<bool>();
    private List<bool> doubleList = new List<bool>();
    private List<bool> tripleList = new List<bool>();
    private List<bool> ammoList = new List<bool>();
    private List<bool> allowedRows = new List<bool>();

    private List<ObstacleType> obstacleType = new List<ObstacleType>();
    private List<ObstaclePattern> obstacleNumberList = new List<ObstaclePattern>();


    /// <summary>
    /// Returns nine entries: indices 0 to 6 are false, and only 7 and 8 are true.
    /// </summary>
    public List<bool> getSingleObstacleList()
    {
        singleList.Clear();

        singleList.Add(false);
        singleList.Add(false);

        singleList.Add(false);
        singleList.Add(false);

        singleList.Add(false);
        singleList.Add(false);

        singleList.Add(false);

        singleList.Add(true);
        singleList.Add(true);

        return singleList;
    }

    /// <summary>
    /// Nine entries, with only indices 3, 4 and 5 true.
    /// </summary>
    public List<bool> getDoubleObstacleList()
    {
        doubleList.Clear();

        doubleList.Add(false);
        doubleList.Add(false);

        doubleList.Add(false);

        doubleList.Add(true);
        doubleList.Add(true);
        doubleList.Add(true);

        doubleList.Add(false);
        doubleList.Add(false);

        doubleList.Add(false);

        return doubleList;
    }

    /// <summary>
    /// Nine entries, with indices 1 through 4 true and 0, 5, 6, 7 and 8 false.
    /// </summary>
    public List<bool> getTripleObstacleList()
    {
        tripleList.Clear();

        tripleList.Add(false);

        tripleList.Add(true);
        tripleList.Add(true);

        tripleList.Add(true);
        tripleList.Add(true);

        tripleList.Add(false);
        tripleList.Add(false);

        tripleList.Add(false);
        tripleList.Add(false);

        return tripleList;
    }


    /// <summary>
    /// Nine entries, with only the middle one, index 4, true; this has the same length as the
    /// single, double and triple tables.
    /// </summary>
    public List<bool> getAmmoList()
    {
        ammoList.Clear();

        ammoList.Add(false);
        ammoList.Add(false);

        ammoList.Add(false);
        ammoList.Add(false);

        ammoList.Add(true);

        ammoList.Add(false);
        ammoList.Add(false);

        ammoList.Add(false);
        ammoList.Add(false);

        return ammoList;
    }


    /// <summary>
    /// Returns 33 entries. The inline numbers label entries from 1, so label n sits at index n-1;
    /// for example, labels 3 and 7 are the false entries at indices 2 and 6.
    /// </summary>
    public List<bool> getAllowedRow()
    {
        allowedRows.Clear();

        allowedRows.Add(true);      //1
        allowedRows.Add(true);      //2

        allowedRows.Add(false);     //3

        allowedRows.Add(true);      //4
        allowedRows.Add(true);      //5
        allowedRows.Add(true);      //6

        allowedRows.Add(false);     //7

        allowedRows.Add(true);      //8
        allowedRows.Add(true);      //9


        //second section

        allowedRows.Add(true);      //10
        // Labels 10 to 28 map to indices 9 to 27, all true.
        allowedRows.Add(true);      //11
        allowedRows.Add(true);      //12
        allowedRows.Add(true);      //13
        allowedRows.Add(true);      //14
        allowedRows.Add(true);      //15
        allowedRows.Add(true);      //16
        allowedRows.Add(true);      //17
        allowedRows.Add(true);      //18
        allowedRows.Add(true);      //19
        allowedRows.Add(true);      //20
        allowedRows.Add(true);      //21
        allowedRows.Add(true);      //22
        allowedRows.Add(true);      //23
        allowedRows.Add(true);      //24
        allowedRows.Add(true);      //25
        allowedRows.Add(true);      //26
        allowedRows.Add(true);      //27
        allowedRows.Add(true);      //28

        // These two unlabelled false entries sit at indices 28 and 29, and the final three true
        // entries at 30 to 32. Inserting anything above shifts every later index.
        allowedRows.Add(false);
        allowedRows.Add(false);

        allowedRows.Add(true);
        allowedRows.Add(true);
        allowedRows.Add(true);
        return allowedRows;
    }

    /// <summary>
    /// Three entries, one per type, in the order Jumpable, Destructible, Indestructible; for
    /// example, index 1 is Destructible.
    /// </summary>
    public List<ObstacleType> getObstacleType()
    {
        obstacleType.Clear();

        obstacleType.Add(ObstacleType.Jumpable);
        obstacleType.Add(ObstacleType.Destructible);
        obstacleType.Add(ObstacleType.Indestructible);

        return obstacleType;
    }

    /// <summary>
    /// Returns 56 entries in three runs: SINGLE at indices 0 to 14, DOUBLE at 15 to 34 and TRIPLE
    /// at 35 to 55. This is longer than getAllowedRow's 33 entries, so indices 33 to 55 here have
    /// no matching allowed-row entry.
    /// </summary>
    public List<ObstaclePattern> getRowPattern()
    {
        obstacleNumberList.Clear();

        // First run: 15 SINGLE entries in total.
        obstacleNumberList.Add(ObstaclePattern.SINGLE);
        obstacleNumberList.Add(ObstaclePattern.SINGLE);

        obstacleNumberList.Add(ObstaclePattern.SINGLE);
        obstacleNumberList.Add(ObstaclePattern.SINGLE);

        obstacleNumberList.Add(ObstaclePattern.SINGLE);
        obstacleNumberList.Add(ObstaclePattern.SINGLE);

        obstacleNumberList.Add(ObstaclePattern.SINGLE);

        obstacleNumberList.Add(ObstaclePattern.SINGLE);
        obstacleNumberList.Add(ObstaclePattern.SINGLE);

        obstacleNumberList.Add(ObstaclePattern.SINGLE);
        obstacleNumberList.Add(ObstaclePattern.SINGLE);

        obstacleNumberList.Add(ObstaclePattern.SINGLE);
        obstacleNumberList.Add(ObstaclePattern.SINGLE);

        obstacleNumberList.Add(ObstaclePattern.SINGLE);
        obstacleNumberList.Add(ObstaclePattern.SINGLE);


        //second section

        obstacleNumberList.Add(ObstaclePattern.DOUBLE);
        // With the line above, this starts the 20-entry DOUBLE run at index 15.
        obstacleNumberList.Add(ObstaclePattern.DOUBLE);

        obstacleNumberList.Add(ObstaclePattern.DOUBLE);
        obstacleNumberList.Add(ObstaclePattern.DOUBLE);

        obstacleNumberList.Add(ObstaclePattern.DOUBLE);
        obstacleNumberList.Add(ObstaclePattern.DOUBLE);

        obstacleNumberList.Add(ObstaclePattern.DOUBLE);
        obstacleNumberList.Add(ObstaclePattern.DOUBLE);

        obstacleNumberList.Add(ObstaclePattern.DOUBLE);
        obstacleNumberList.Add(ObstaclePattern.DOUBLE);

        obstacleNumberList.Add(ObstaclePattern.DOUBLE);
        obstacleNumberList.Add(ObstaclePattern.DOUBLE);

        obstacleNumberList.Add(ObstaclePattern.DOUBLE);
        obstacleNumberList.Add(ObstaclePattern.DOUBLE);

        obstacleNumberList.Add(ObstaclePattern.DOUBLE);

        obstacleNumberList.Add(ObstaclePattern.DOUBLE);
        obstacleNumberList.Add(ObstaclePattern.DOUBLE);

        obstacleNumberList.Add(ObstaclePattern.DOUBLE);
        obstacleNumberList.Add(ObstaclePattern.DOUBLE);
        obstacleNumberList.Add(ObstaclePattern.DOUBLE);


        //third section

        obstacleNumberList.Add(ObstaclePattern.TRIPLE);
        // With the line above, this starts the TRIPLE run at index 35; the run has 21 entries and
        // ends at index 55.
        obstacleNumberList.Add(ObstaclePattern.TRIPLE);
        obstacleNumberList.Add(ObstaclePattern.TRIPLE);
        obstacleNumberList.Add(ObstaclePattern.TRIPLE);
        obstacleNumberList.Add(ObstaclePattern.TRIPLE);
        obstacleNumberList.Add(ObstaclePattern.TRIPLE);
        obstacleNumberList.Add(ObstaclePattern.TRIPLE);
        obstacleNumberList.Add(ObstaclePattern.TRIPLE);
        obstacleNumberList.Add(ObstaclePattern.TRIPLE);
        obstacleNumberList.Add(ObstaclePattern.TRIPLE);
        
        obstacleNumberList.Add(ObstaclePattern.TRIPLE);
        obstacleNumberList.Add(ObstaclePattern.TRIPLE);
        obstacleNumberList.Add(ObstaclePattern.TRIPLE); 
        obstacleNumberList.Add(ObstaclePattern.TRIPLE);
        obstacleNumberList.Add(ObstaclePattern.TRIPLE);
        obstacleNumberList.Add(ObstaclePattern.TRIPLE);
        obstacleNumberList.Add(ObstaclePattern.TRIPLE);
        obstacleNumberList.Add(ObstaclePattern.TRIPLE);
        obstacleNumberList.Add(ObstaclePattern.TRIPLE);
        obstacleNumberList.Add(ObstaclePattern.TRIPLE);
        obstacleNumberList.Add(ObstaclePattern.TRIPLE);


        // Because the field itself is returned, a later getRowPattern call rewrites any list
        // previously handed out.
        return obstacleNumberList;
    }
}
