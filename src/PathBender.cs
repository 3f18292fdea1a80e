/*
 * Bends the world through materials whose shader name contains "Curve". Their renderers are
 * collected once at Start. Every frame, _QOffset is set to a deformation that moves toward a
 * target as the camera advances along z. At the target, the card decks give a new target, travel
 * restarts at 0 and direction flips between 1 and 0.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(Camera))]
public class PathBender : MonoBehaviour
{
    public List<float> possiblePathTurns;
    public List<float> possiblePathSlopes;
    public List<float> possibleTurnDirections;
    public List<float> possibleSlopeDirections;

    /// <summary>
    /// Forward z distance over which the deformation moves from start to target.
    /// </summary>
    public float intervalBetweenDeformation = 150;
    public float deformationMultiplier = 5;

    private Vector4 worldDeformation;
    private Vector4 startDeformation;
    private Vector4 targetDeformation;

    private CardDeck<float> pathTurnDeck;
    private CardDeck<float> pathSlopeDeck;
    private CardDeck<float> turnDirectionDeck;
    private CardDeck<float> slopeDirectionDeck;

    private Vector3 cameraPosition;
    private float distanceTravelled;
    private float direction;
    private List<Renderer> meshRenderers = new List<Renderer>();

    public PathBender()
    {
        possiblePathTurns = new List<float>() 
        { 
            0, 1
        };

        possiblePathSlopes = new List<float>() 
        { 
            0, 1
        };

        // Turn direction is -1 or 1, so default x targets are -5, 0 or 5 (turn 0 or 1, times 5,
        // times ±1). The single 0 slope direction keeps y at 0.
        possibleTurnDirections = new List<float>() 
        { 
            -1, -1, 1, 1
        };

        possibleSlopeDirections = new List<float>() 
        { 
            0
        };
    }

    void Start()
    {
        Renderer[] renderers = (Renderer[]) Object.FindObjectsOfType(typeof(Renderer));
        foreach (Renderer r in renderers)
        {
            foreach (Material m in r.materials)
            {
                if (m.shader.name.Contains("Curve"))
                {
                    meshRenderers.Add(r);
                    break;
                }
            }
        }
        pathTurnDeck = new CardDeck<float>(possiblePathTurns);
        pathSlopeDeck = new CardDeck<float>(possiblePathSlopes);
        turnDirectionDeck = new CardDeck<float>(possibleTurnDirections);
        slopeDirectionDeck = new CardDeck<float>(possibleSlopeDirections);
        cameraPosition = transform.camera.transform.position;
        distanceTravelled = 0;
        direction = 1;
    }

    void Update()
    {
        if (this.HasReachedPointDeformationPoint())
        {
            this.GetNewDeformationPoint();
            distanceTravelled = 0;
            if (direction == 1)
                direction = 0;
            else
                direction = 1;
        }

        // Adds the camera's z movement since the last frame. Lerp clamps the interpolant, so past
        // the interval the deformation holds at its target.
        distanceTravelled += (transform.camera.transform.position.z - cameraPosition.z);
        var interpolant = distanceTravelled / intervalBetweenDeformation;
        
        worldDeformation.x = Mathf.Lerp(startDeformation.x, targetDeformation.x, interpolant);
        worldDeformation.y = Mathf.Lerp(startDeformation.y, targetDeformation.y, interpolant);
        foreach (Renderer r in meshRenderers)
        {
            foreach(Material m in r.materials)
            {
                m.SetVector("_QOffset", worldDeformation);
                // With interval 150, direction 1 and 30 travelled give |150 − 30| + 37.5 = 157.5.
                // Direction 0 gives 30 + 37.5 = 67.5.
                m.SetFloat("_Dist", Mathf.Abs(intervalBetweenDeformation * direction - distanceTravelled) + intervalBetweenDeformation/4); 
            }
        }
        cameraPosition = transform.camera.transform.position;
    }

    private bool HasReachedPointDeformationPoint()
    {
        return TolerantComparison.Equals(worldDeformation, targetDeformation);
    }

    private void GetNewDeformationPoint()
    {
        // The old target becomes the new start, so bends join without a jump.
        startDeformation.x = targetDeformation.x;
        startDeformation.y = targetDeformation.y;

        targetDeformation.x = pathTurnDeck.GetNext(true) * deformationMultiplier * turnDirectionDeck.GetNext(true);
        targetDeformation.y = pathSlopeDeck.GetNext(true) * deformationMultiplier * slopeDirectionDeck.GetNext(true);
    }

}
