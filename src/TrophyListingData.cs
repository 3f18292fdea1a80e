/*
 * Builds a fixed catalogue of twenty-five trophies as TrophyDC records keyed by id. The one method
 * fills five groups of five records, one group for each TrophyType: Head, Arm, Body, Leg and Soul.
 * Every record starts locked and unposted, with a bonus of 100. All records are built first and
 * added to the dictionary only at the end, so a record that is built but never added is silently
 * missing from the result.
 */
using UnityEngine;
using System.Collections.Generic;


public class TrophyListingData
{
    public TrophyListingData()
    {
    }

    /// <summary>
    /// Each call returns a new dictionary of new objects, so changes made to one result's records
    /// never show up in a later call's result.
    /// </summary>
    public Dictionary<string, TrophyDC> getTrophyDict()
    {
        // Keys are the id strings. Dictionary.Add throws ArgumentException on a repeated key, so
        // two records that share an id make the whole call fail instead of overwriting each other.
        Dictionary<string, TrophyDC> lRet = new Dictionary<string, TrophyDC>();

        // Head group: five records that share the Head type and description and differ only in id,
        // name and image link.
        TrophyDC head_brain = new TrophyDC();
        head_brain.id = "0WP77KJ4v6Z47A7";
        head_brain.name = "Brain";
        head_brain.description = "Part of Granny's Head";
        head_brain.imageLink = "http://goo.gl/E2ik0";
        // Every record in this method starts with isLocked true; nothing here unlocks one.
        head_brain.isLocked = true;
        head_brain.isPostedToGC = false;
        head_brain.trophyType = TrophyType.Head;
        // The bonus is 100 for all twenty-five records, so the catalogue totals 2500.
        head_brain.bonus = 100;

        // The variable status holds the Skull record. Only its variable name breaks the head_
        // pattern, and it is added right after head_brain.
        TrophyDC status = new TrophyDC();
        status.id = "8cy51uh7w6L82F3";
        status.name = "Skull";
        status.description = "Part of Granny's Head";
        status.imageLink = "http://goo.gl/vzjZx";
        status.isLocked = true;
        status.isPostedToGC = false;
        status.trophyType = TrophyType.Head;
        status.bonus = 100;

        // Each record repeats all eight fields instead of sharing a template, so changing a shared
        // default such as bonus means editing every block.
        TrophyDC head_eyes = new TrophyDC();
        head_eyes.id = "7PV73TC4r6G79Q9";
        head_eyes.name = "Eyes";
        head_eyes.description = "Part of Granny's Head";
        head_eyes.imageLink = "http://goo.gl/CYiMS";
        head_eyes.isLocked = true;
        head_eyes.isPostedToGC = false;
        head_eyes.trophyType = TrophyType.Head;
        head_eyes.bonus = 100;

        TrophyDC head_ears = new TrophyDC();
        head_ears.id = "4pN75Qf8p9U45a9";
        head_ears.name = "Ears";
        head_ears.description = "Part of Granny's Head";
        head_ears.imageLink = "http://goo.gl/yzvSo";
        head_ears.isLocked = true;
        head_ears.isPostedToGC = false;
        head_ears.trophyType = TrophyType.Head;
        head_ears.bonus = 100;

        // Fifth and last Head record, bringing the Head count to five.
        TrophyDC head_teeth = new TrophyDC();
        head_teeth.id = "7Tu61xJ2y2X88D0";
        head_teeth.name = "Artificial Teeth";
        head_teeth.description = "Part of Granny's Head";
        head_teeth.imageLink = "http://goo.gl/nYHDa";
        head_teeth.isLocked = true;
        head_teeth.isPostedToGC = false;
        head_teeth.trophyType = TrophyType.Head;
        head_teeth.bonus = 100;

        // Arm group: five records with TrophyType.Arm and one shared arm description.
        TrophyDC arm_humerus = new TrophyDC();
        arm_humerus.id = "http://goo.gl/1CVNG";
        arm_humerus.name = "Humerus Bone";
        arm_humerus.description = "Part of Granny's arm";
        arm_humerus.imageLink = "http://goo.gl/1qvok";
        arm_humerus.isLocked = true;
        arm_humerus.isPostedToGC = false;
        arm_humerus.trophyType = TrophyType.Arm;
        arm_humerus.bonus = 100;

        TrophyDC arm_RUbones = new TrophyDC();
        arm_RUbones.id = "6ae35nI6c2d10Q0";
        arm_RUbones.name = "Radius And Ulna Bones";
        arm_RUbones.description = "Part of Granny's arm";
        arm_RUbones.imageLink = "http://goo.gl/qbK12";
        arm_RUbones.isLocked = true;
        arm_RUbones.isPostedToGC = false;
        arm_RUbones.trophyType = TrophyType.Arm;
        arm_RUbones.bonus = 100;

        // The five Arm blocks differ only in id, name and image link; type, flags and bonus are
        // identical.
        TrophyDC arm_shoulder = new TrophyDC();
        arm_shoulder.id = "6HC21Zt8l7I53M1";
        arm_shoulder.name = "Shoulder Blades";
        arm_shoulder.description = "Part of Granny's arm";
        arm_shoulder.imageLink = "http://goo.gl/PwCwu";
        arm_shoulder.isLocked = true;
        arm_shoulder.isPostedToGC = false;
        arm_shoulder.trophyType = TrophyType.Arm;
        arm_shoulder.bonus = 100;

        // Left and right hand are separate records with separate ids, and each counts toward the
        // group of five.
        TrophyDC arm_left = new TrophyDC();
        arm_left.id = "8LU57WE3Z2j97V9";
        arm_left.name = "Left Hand";
        arm_left.description = "Part of Granny's arm";
        arm_left.imageLink = "http://goo.gl/14s3L";
        arm_left.isLocked = true;
        arm_left.isPostedToGC = false;
        arm_left.trophyType = TrophyType.Arm;
        arm_left.bonus = 100;

        TrophyDC arm_right = new TrophyDC();
        arm_right.id = "3xE71Ns0A7x47K1";
        arm_right.name = "Right Hand";
        arm_right.description = "Part of Granny's arm";
        arm_right.imageLink = "http://goo.gl/PDHHH";
        arm_right.isLocked = true;
        arm_right.isPostedToGC = false;
        arm_right.trophyType = TrophyType.Arm;
        arm_right.bonus = 100;

        // Body group: five records with TrophyType.Body, each still starting locked with a bonus
        // of 100.
        TrophyDC body_ribs = new TrophyDC();
        body_ribs.id = "4Rt86LH7L8p97K0";
        body_ribs.name = "Ribs";
        body_ribs.description = "Part of Granny's Body";
        body_ribs.imageLink = "http://goo.gl/0cBBS";
        body_ribs.isLocked = true;
        body_ribs.isPostedToGC = false;
        body_ribs.trophyType = TrophyType.Body;
        body_ribs.bonus = 100;

        TrophyDC body_heart = new TrophyDC();
        body_heart.id = "9ME07SY4B5i82L1";
        body_heart.name = "Heart";
        body_heart.description = "Part Of Granny's Body";
        body_heart.imageLink = "http://goo.gl/KyR0c";
        body_heart.isLocked = true;
        body_heart.isPostedToGC = false;
        body_heart.trophyType = TrophyType.Body;
        body_heart.bonus = 100;

        TrophyDC body_lungs = new TrophyDC();
        body_lungs.id = "4az85gK3X7H82K8";
        body_lungs.name = "Lungs";
        body_lungs.description = "Part of Granny's Body";
        body_lungs.imageLink = "http://goo.gl/CCH8g";
        body_lungs.isLocked = true;
        body_lungs.isPostedToGC = false;
        body_lungs.trophyType = TrophyType.Body;
        body_lungs.bonus = 100;

        TrophyDC body_spine = new TrophyDC();
        body_spine.id = "9nU76po9P5W52n6";
        body_spine.name = "Spine";
        body_spine.description = "Part of Granny's Body";
        body_spine.imageLink = "http://goo.gl/LuCCd";
        body_spine.isLocked = true;
        body_spine.isPostedToGC = false;
        body_spine.trophyType = TrophyType.Body;
        body_spine.bonus = 100;

        TrophyDC body_pelvis = new TrophyDC();
        body_pelvis.id = "7oQ47ro5s5x72S6";
        body_pelvis.name = "Pelvis";
        body_pelvis.description = "Part of Granny's Body";
        body_pelvis.imageLink = "http://goo.gl/StQBp";
        body_pelvis.isLocked = true;
        body_pelvis.isPostedToGC = false;
        body_pelvis.trophyType = TrophyType.Body;
        body_pelvis.bonus = 100;

        // Leg group: five records with TrophyType.Leg, laid out the same way as the groups above.
        TrophyDC leg_femur = new TrophyDC();
        leg_femur.id = "4vu33sm3y9t67y0";
        leg_femur.name = "Femur Bone";
        leg_femur.description = "Part of Granny's Leg";
        leg_femur.imageLink = "http://goo.gl/C5l9y";
        leg_femur.isLocked = true;
        leg_femur.isPostedToGC = false;
        leg_femur.trophyType = TrophyType.Leg;
        leg_femur.bonus = 100;

        // Tibia and fibula form a single record, as radius and ulna do in the Arm group.
        TrophyDC leg_tibia = new TrophyDC();
        leg_tibia.id = "9nc69Nb7E4e90b5";
        leg_tibia.name = "Tibia And Fibula Bones";
        leg_tibia.description = "Part of Granny's Leg";
        leg_tibia.imageLink = "http://goo.gl/AEk31";
        leg_tibia.isLocked = true;
        leg_tibia.isPostedToGC = false;
        leg_tibia.trophyType = TrophyType.Leg;
        leg_tibia.bonus = 100;

        // Left and right foot are separate records, like the two hands.
        TrophyDC leg_left = new TrophyDC();
        leg_left.id = "3sV92lL7G1P83G7";
        leg_left.name = "Left Foot";
        leg_left.description = "Part of Granny's Leg";
        leg_left.imageLink = "http://goo.gl/GRrNK";
        leg_left.isLocked = true;
        leg_left.isPostedToGC = false;
        leg_left.trophyType = TrophyType.Leg;
        leg_left.bonus = 100;

        TrophyDC leg_right = new TrophyDC();
        leg_right.id = "8gR01pI6O1c21W9";
        leg_right.name = "Right Foot";
        leg_right.description = "Part of Granny's Leg";
        leg_right.imageLink = "http://goo.gl/bN0R8";
        leg_right.isLocked = true;
        leg_right.isPostedToGC = false;
        leg_right.trophyType = TrophyType.Leg;
        leg_right.bonus = 100;

        TrophyDC leg_knee = new TrophyDC();
        leg_knee.id = "5UX65Ml5r1d09J6";
        // The extra parentheses around the name string do not change its value.
        leg_knee.name = ("Knee Cap Bone");
        leg_knee.description = "Part of Granny's Leg";
        leg_knee.imageLink = "http://goo.gl/cj1kH";
        leg_knee.isLocked = true;
        leg_knee.isPostedToGC = false;
        leg_knee.trophyType = TrophyType.Leg;
        leg_knee.bonus = 100;

        // Soul group: five records with TrophyType.Soul that share one description, different from
        // the descriptions of the four body-part groups.
        TrophyDC soul_glasses = new TrophyDC();
        soul_glasses.id = "0qo79Gx7C4z35Q5";
        soul_glasses.name = "Glasses";
        soul_glasses.description = "Granny's Memento, Part of Her Lost Soul";
        soul_glasses.imageLink = "http://goo.gl/TpgVG";
        soul_glasses.isLocked = true;
        soul_glasses.isPostedToGC = false;
        soul_glasses.trophyType = TrophyType.Soul;
        soul_glasses.bonus = 100;

        // Soul records keep the same starting values as the body-part records: locked, unposted,
        // bonus 100.
        TrophyDC soul_ring = new TrophyDC();
        soul_ring.id = "8PZ15Ih0F3O37x7";
        soul_ring.name = "Ring";
        soul_ring.description = "Granny's Memento, Part of Her Lost Soul";
        soul_ring.imageLink = "http://goo.gl/LLDHn";
        soul_ring.isLocked = true;
        soul_ring.isPostedToGC = false;
        soul_ring.trophyType = TrophyType.Soul;
        soul_ring.bonus = 100;

        TrophyDC soul_pendant = new TrophyDC();
        soul_pendant.id = "5sg87zf2A3G65Y0";
        soul_pendant.name = "Pendant";
        soul_pendant.description = "Granny's Memento, Part of Her Lost Soul";
        soul_pendant.imageLink = "http://goo.gl/3MkA7";
        soul_pendant.isLocked = true;
        soul_pendant.isPostedToGC = false;
        soul_pendant.trophyType = TrophyType.Soul;
        soul_pendant.bonus = 100;

        TrophyDC soul_cane = new TrophyDC();
        soul_cane.id = "0KW53HR6T4b76R0";
        soul_cane.name = "Cane";
        soul_cane.description = "Granny's Memento, Part of Her Lost Soul";
        soul_cane.imageLink = "http://goo.gl/lK07w";
        soul_cane.isLocked = true;
        soul_cane.isPostedToGC = false;
        soul_cane.trophyType = TrophyType.Soul;
        soul_cane.bonus = 100;

        // Last record created; nothing else is built before the dictionary is filled.
        TrophyDC soul_diary = new TrophyDC();
        soul_diary.id = "3AW47aN1Q3f86t";
        soul_diary.name = "Diary";
        soul_diary.description = "Granny's Memento, Part of Her Lost Soul";
        soul_diary.imageLink = "http://goo.gl/3uRV0";
        soul_diary.isLocked = true;
        soul_diary.isPostedToGC = false;
        soul_diary.trophyType = TrophyType.Soul;
        soul_diary.bonus = 100;

        // Records are added group by group in the order they were built. Dictionary does not
        // promise to enumerate in insertion order, so code that needs a stable listing order
        // should sort or look up by id.
        lRet.Add(head_brain.id, head_brain);
        lRet.Add(status.id, status);
        lRet.Add(head_eyes.id, head_eyes);
        lRet.Add(head_ears.id, head_ears);
        lRet.Add(head_teeth.id, head_teeth);
        lRet.Add(arm_humerus.id, arm_humerus);
        lRet.Add(arm_RUbones.id, arm_RUbones);
        lRet.Add(arm_shoulder.id, arm_shoulder);
        lRet.Add(arm_left.id, arm_left);
        lRet.Add(arm_right.id, arm_right);
        // Body records follow, starting with the eleventh Add.
        lRet.Add(body_ribs.id, body_ribs);
        lRet.Add(body_heart.id, body_heart);
        lRet.Add(body_lungs.id, body_lungs);
        lRet.Add(body_spine.id, body_spine);
        lRet.Add(body_pelvis.id, body_pelvis);
        lRet.Add(leg_femur.id, leg_femur);
        lRet.Add(leg_tibia.id, leg_tibia);
        lRet.Add(leg_left.id, leg_left);
        lRet.Add(leg_right.id, leg_right);
        lRet.Add(leg_knee.id, leg_knee);
        // Soul records are the last five added.
        lRet.Add(soul_glasses.id, soul_glasses);
        lRet.Add(soul_ring.id, soul_ring);
        lRet.Add(soul_pendant.id, soul_pendant);
        lRet.Add(soul_cane.id, soul_cane);
        // Twenty-five Add calls in all, one for each record; a new trophy needs both a
        // construction block above and its own Add here.
        lRet.Add(soul_diary.id, soul_diary);
        // The caller gets the dictionary; this class keeps no reference to it.
        return lRet;
    }

}
