/*
 * Each call creates seven new HitDC entries, each pairing a hit region with a part type and
 * damage. They come back in a new dictionary keyed by id, so callers can change entries without
 * affecting later calls.
 */
using UnityEngine;
using System.Collections.Generic;

public class HitListingData : object{

	public HitListingData (){}

	public Dictionary<string, HitDC> getHitDict()
	{
		Dictionary<string, HitDC> hit_dict = new Dictionary<string, HitDC>();

		HitDC hit_dc_head = new HitDC ();
		hit_dc_head.id = "7PZ59aD7u9a83r1";
		hit_dc_head.hitPart = HitType.Head;
		hit_dc_head.part = PartType.Head;
		// Damage by region: head 10, upper body 8, lower body 6, each arm or leg 5.
		hit_dc_head.damage = 10;
		
		HitDC hit_dc_leg_l = new HitDC ();
		hit_dc_leg_l.id = "4Vy52iP6F3E01g8";
		hit_dc_leg_l.hitPart = HitType.LegLeft;
		hit_dc_leg_l.part = PartType.Legs;
		hit_dc_leg_l.damage = 5;
		
		HitDC hit_dc_leg_r = new HitDC ();
		hit_dc_leg_r.id = "7tS50Sq2S4b31i4";
		hit_dc_leg_r.hitPart = HitType.LegRight;
		hit_dc_leg_r.part = PartType.Legs;
		hit_dc_leg_r.damage = 5;
		
		HitDC hit_dc_arm_l = new HitDC ();
		hit_dc_arm_l.id = "5Ix74ya3g5J41j0";
		hit_dc_arm_l.hitPart = HitType.ArmLeft;
		hit_dc_arm_l.part = PartType.Arms;
		hit_dc_arm_l.damage = 5;
		
		HitDC hit_dc_arm_r = new HitDC ();
		hit_dc_arm_r.id = "3fD87Hv4I4h51T0";
		hit_dc_arm_r.hitPart = HitType.ArmRight;
		hit_dc_arm_r.part = PartType.Arms;
		hit_dc_arm_r.damage = 5;
	
		HitDC hit_dc_body = new HitDC ();
		hit_dc_body.id = "7PV02Nc2p5I46y2";
		hit_dc_body.hitPart = HitType.UpperBody;
		hit_dc_body.part = PartType.Body;
		hit_dc_body.damage = 8;

		HitDC hit_dc_body_low = new HitDC ();
		hit_dc_body_low.id = "2Lc82Eu6M9Y80t4";
		hit_dc_body_low.hitPart = HitType.LowerBody;
		hit_dc_body_low.part = PartType.Body;
		hit_dc_body_low.damage = 6;

		// Dictionary.Add throws ArgumentException if two entries share an id.
		hit_dict.Add(hit_dc_head.id,hit_dc_head);
		hit_dict.Add(hit_dc_leg_l.id,hit_dc_leg_l);
		hit_dict.Add(hit_dc_leg_r.id,hit_dc_leg_r);
		hit_dict.Add(hit_dc_arm_l.id,hit_dc_arm_l);
		hit_dict.Add(hit_dc_arm_r.id,hit_dc_arm_r);
		hit_dict.Add(hit_dc_body.id,hit_dc_body);
		hit_dict.Add(hit_dc_body_low.id,hit_dc_body_low);

		return hit_dict;
	}
}
