/*
 * Draws a trail of progress dots along one of two hand-placed curves between two unlock levels,
 * and colours each dot by the player's level and experience. Init does its setup only on the first
 * call. It picks a curve and line sprite, moves the curve's points into the sprite's centred
 * space, spawns the dots along a spline through them, then calls RefreshPoints. Later Init calls
 * only recolour the existing dots, and RefreshPoints reads level and experience from gm each time.
 */
using UnityEngine;
using System.Collections.Generic;

namespace BigFruits
{
	public class LevelProgress : MonoBehaviourGM
	{
		/// <summary>
		/// Template cloned once per dot in Init; Start asserts it is set.
		/// </summary>
		public tk2dSprite levelPointPrefab;

		public enum LineMode
		{
			line1,
			line2
		}

		public LineMode mode;

		/// <summary>
		/// Curve for line1 in pixel coordinates of the line sprite, with y growing downward as
		/// Init's flip shows; Init rewrites these values in place into centred local space.
		/// </summary>
		private Vector3[] line1Positions = 
		{
			new Vector3(  0, 204, 0 ),
			new Vector3(  0, 204, 0 ),
			new Vector3( 11, 208, 0 ),
			new Vector3( 18, 210, 0 ),
			new Vector3( 27, 211, 0 ),
			new Vector3( 37, 211, 0 ),
			new Vector3( 46, 211, 0 ),
			new Vector3( 53, 209, 0 ),
			new Vector3( 66, 206, 0 ),
			new Vector3( 75, 201, 0 ),
			new Vector3( 82, 195, 0 ),
			new Vector3( 87, 185, 0 ),
			new Vector3( 89, 176, 0 ),
			new Vector3( 90, 167, 0 ),
			new Vector3( 90, 153, 0 ),
			new Vector3( 87, 143, 0 ),
			new Vector3( 85, 132, 0 ),
			new Vector3( 81, 118, 0 ),
			new Vector3( 77, 106, 0 ),
			new Vector3( 74, 94, 0 ),
			new Vector3( 70, 83, 0 ),
			new Vector3( 66, 73, 0 ),
			new Vector3( 64, 61, 0 ),
			new Vector3( 64, 50, 0 ),
			new Vector3( 69, 38, 0 ),
			new Vector3( 77, 28, 0 ),
			new Vector3( 86, 23, 0 ),
			new Vector3( 99, 19, 0 ),
			new Vector3( 108,19, 0 ),
			new Vector3( 116,20, 0 ),
			new Vector3( 130,23, 0 ),
			new Vector3( 140,25, 0 ),
			new Vector3( 149,27, 0 ),
			new Vector3( 159,29, 0 ),
			new Vector3( 162,30, 0 ),
			new Vector3( 162,30, 0 ),
        };

		/// <summary>
		/// Curve for line2, in the same pixel space as line1Positions and rewritten the same way by
		/// Init.
		/// </summary>
		private Vector3[] line2Positions = 
		{
			new Vector3(    0, 40, 0 ),
			new Vector3(    0, 40, 0 ),
			new Vector3(    8, 44, 0 ),
			new Vector3(   15, 46, 0 ),
			new Vector3(   22, 46, 0 ),
			new Vector3(   29, 45, 0 ),
			new Vector3(   39, 43, 0 ),
			new Vector3(   47, 41, 0 ),
			new Vector3(   57, 37, 0 ),
			new Vector3(   64, 36, 0 ),
			new Vector3(   72, 35, 0 ),
			new Vector3(   79, 36, 0 ),
			new Vector3(   85, 38, 0 ),
			new Vector3(   91, 42, 0 ),
			new Vector3(   97, 48, 0 ),
			new Vector3(  100, 55, 0 ),
			new Vector3(  103, 61, 0 ),
			new Vector3(  104, 71, 0 ),
			new Vector3(  102, 82, 0 ),
			new Vector3(   98, 88, 0 ),
			new Vector3(   93, 98, 0 ),
			new Vector3(   85,106, 0 ),
			new Vector3(   79,113, 0 ),
			new Vector3(   71,120, 0 ),
			new Vector3(   65,126, 0 ),
			new Vector3(   58,132, 0 ),
			new Vector3(   52,142, 0 ),
			new Vector3(   50,150, 0 ),
			new Vector3(   49,160, 0 ),
			new Vector3(   51,171, 0 ),
			new Vector3(   54,177, 0 ),
			new Vector3(   57,185, 0 ),
			new Vector3(   62,189, 0 ),
			new Vector3(   69,194, 0 ),
			new Vector3(   77,197, 0 ),
			new Vector3(   83,198, 0 ),
			new Vector3(   91,199, 0 ),
			new Vector3(   98,198, 0 ),
			new Vector3(  106,196, 0 ),
			new Vector3(  116,194, 0 ),
			new Vector3(  125,191, 0 ),
			new Vector3(  132,188, 0 ),
			new Vector3(  141,184, 0 ),
			new Vector3(  149,181, 0 ),
			new Vector3(  155,179, 0 ),
			new Vector3(  164,177, 0 ),
			new Vector3(  164,177, 0 ),
        };

		/// <summary>
		/// Pixel size of the line sprite, used by Init to shift curve points so they are measured
		/// from the sprite's centre.
		/// </summary>
		private float spriteWidth = 165;
		private float spriteHeight = 230;

		/// <summary>
		/// Dots in creation order; RefreshPoints relies on this order, reading even indices as
		/// half-way marks and odd indices as reached levels.
		/// </summary>
		private List<tk2dSprite> points = new List<tk2dSprite>();
		
		// Use this for initialization
		void Start () 
		{
			Assert.IsAssigned( levelPointPrefab );
		}
		
		// Update is called once per frame
		void Update () 
		{
		
		}

		private Vector3[] positions;
		private int firstLevel;

		/// <summary>
		/// Set on the first Init so the dots are built and the position array is converted only
		/// once per instance.
		/// </summary>
		private bool inited = false;

		public void Init( int prevLevel, 
								int currLevel, 
								bool wantLine1 )
		{
			// Repeat calls ignore their arguments and only recolour the dots already built.
			if( inited )
			{
				RefreshPoints();
				return;
			}
			inited = true;

			mode = wantLine1 ? LineMode.line1 : LineMode.line2;

			tk2dSprite lineSprite = gameObject.Get2dSprite();
			if( lineSprite )
			{
				lineSprite.SetSprite( wantLine1 ? "progressLine01" : "progressLine02" );
			}

			// Two dots for each level strictly between the two levels, plus one half-way dot for
			// prevLevel: prevLevel 5 and currLevel 8 give (8-5-1)*2+1 = 5 dots. A gap of one level
			// gives a single dot, and equal levels give -1, so the loop below makes none.
			int pointCount = currLevel - prevLevel - 1;
			pointCount *= 2;
			pointCount+=1;

			firstLevel = prevLevel;

			float hw = spriteWidth * 0.5f;
			float hh = spriteHeight * 0.5f;


			positions = wantLine1 ? line1Positions : line2Positions;
			// Centres x and flips y: the first line1 point (0, 204) becomes (0-82.5, 230-204-115)
			// = (-82.5, -89).
			for( int i=0; i<positions.Length; i++ )
			{
				positions[i].x -= hw;

				positions[i].y = spriteHeight - positions[i].y;
				positions[i].y -= hh;
			}

            LTSpline spline = new LTSpline( positions );
			// Spreads the dots evenly over spline parameters strictly inside 0 to 1: with 5 dots
			// the step is 1/6 and the dots sit at 1/6 through 5/6, so none lands on an end of the
			// curve.
			float stepSplineF = (1f/(pointCount+1));
			for( int i=0; i<pointCount; i++ )
			{
				tk2dSprite sprite = Instantiate( levelPointPrefab ) as tk2dSprite;
				sprite.name = "point_" + i;
				sprite.transform.parent = transform;
				float splineF = i * stepSplineF + stepSplineF;
				Vector3 pos = spline.point( splineF );
				pos.z = -0.2f;
				sprite.transform.localPosition = pos;

				// Even dots, the half-way marks, are drawn smaller than the level dots.
				if( ((i%2)==0) )
				{
					sprite.transform.localScale = new Vector3( 0.7f, 0.7f, 0.7f );
				}
				points.Add( sprite );
			}
			RefreshPoints();
		}


		public void RefreshPoints()
		{
			// level goes up after each odd dot, so with firstLevel 5, dot 0 checks half of level
			// 5, dot 1 checks reaching 6, dot 2 half of 6, and dot 3 reaching 7.
			int level = 0;
			for( int i=0; i<points.Count; i++ )
			{
				tk2dSprite cSprite = points[i];
				if( (i%2) == 0 )
				{
					int curLevel = firstLevel + level;
					bool complete = gm.ActualLevel > curLevel;
					// A dot for the player's current level lights once experience reaches half
					// that level's experience size; a size of 1000 needs 500.
					if( (curLevel == gm.ActualLevel) && !complete )
					{
						int levelExpSize = gm.GetLevelExperienceSize( curLevel );
						complete = ( gm.ActualExperience >= levelExpSize*0.5f );
					}
					cSprite.SetSprite( complete ? "progressPoint" : "progressPoint01" );
				}
				else
				{
					int curLevel = firstLevel + level + 1;
					// A level dot lights once the player has reached that level.
					bool complete = ( gm.ActualLevel >= curLevel );
					cSprite.SetSprite( complete ? "progressPoint" : "progressPoint01" );
				}

				if( (i%2) == 1 )
					level++;
			}
		}

		
	}
}
