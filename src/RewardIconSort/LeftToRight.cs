/*
 * Orders reward icons from left to right by world-space x position, with equal x as a tie.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using Ionic.Zlib;


namespace RewardIconSort{
	public class LeftToRight : IComparer<RewardIcon>
	{
		public LeftToRight ()
		{
		}
		
		public int Compare(RewardIcon lhs, RewardIcon rhs)
		{
			float lhsVal = lhs.gameObject.transform.position.x;
			float rhsVal = rhs.gameObject.transform.position.x;
			// Uses < and > rather than subtraction, so the result is always -1, 0 or 1.
			if(lhsVal < rhsVal)
				return -1;
			else if(lhsVal > rhsVal)
				return 1;
			return 0;
		}
	}
}
