/*
 * Picks a glove texture for the player's rush point total and puts it on the parent's AutoSprite
 * child named comp_gloveImg. Start reads RushPoint from KartOptions and scans the parent's
 * AutoSprite children, including inactive ones. For the matching sprite it loads
 * image/glove/glove_<kind> from Resources. gloveKind builds that kind by comparing the total with
 * the ascending thresholds in RPLIST: a letter for the group of five thresholds the total falls
 * in, followed by a rank from 5 down to 1.
 */
using UnityEngine;

public class comp_glove : MonoBehaviour {

	GameObject go;
	Component[] spriteArray;
	
	AutoSprite gloveImg;	//글로브 이미지
	int 					myRP;
	/// <summary>
	/// Ascending inclusive upper bounds, where every five entries form one letter group in
	/// gloveKind. The last group has only four entries, and any total above the final entry counts
	/// as its rank 1. Inserting or removing an entry shifts every later tier.
	/// </summary>
	int[]					RPLIST = new int[] {
															 69,	 //동5
															149,	 //동4
															259,	 //동3
															409,	 //동2
															599,	 //동1
															899,	 //은5
														  1409,		 //은4
														  1929,		 //은3
														  2499,		 //은2
														  3199,		 //은1
														  3899,		 //금5
														  4599,		 //금4
														  5999,		 //금3
														  7799,		 //금2
														  9899,		 //금1
														 11899,		 //백금5
														 13199,		 //백금4
														 14499,		 //백금3
														 15799,		 //백금2
														 20099,		 //백금1
														 25699,		 //다이아5
														 29699,		 //다이아4
														 34399,		 //다이아3
														 39399,		 //다이아2
														 44799,		 //다이아1
														 50999,		 //마스터5
														 57499,		 //마스터4
														 63999,		 //마스터3
														 69999		 //마스터2
															};

	// Use this for initialization
	void Start () 
	{
		// The total is read once here, so later changes to RushPoint do not update the image.
		myRP = KartOptions.Instance.RushPoint;
		
		go = transform.parent.gameObject;
		// The true argument includes inactive children, so the sprite is found even while
		// disabled.
		spriteArray = go.GetComponentsInChildren( typeof(AutoSprite), true );
		for ( int i = 0; i < spriteArray.Length; i++ )
		{
			if ( spriteArray[i].name == "comp_gloveImg" )
			{
				gloveImg = (AutoSprite)spriteArray[i];
				
				// For example, a total of 1000 is above 899 and at most 1409, which gives "g4" and
				// loads image/glove/glove_g4.
				var path = string.Format("image/glove/glove_{0}", gloveKind(myRP));
				Texture2D texture = (Texture2D)Resources.Load(path, typeof(Texture2D));
				gloveImg.renderer.material.SetTexture("_MainTex", texture);
			}
		}
		

	}
	
	//글로브 종류 이미지 리턴
	string gloveKind(int rp)
	{
		
		string		_strGloveKind = "";
		int			_iGloveRank = 0;
		
		// Values at or below RPLIST[0], including zero and negative totals, land in this first
		// group as rank 5.
		if( rp <= RPLIST[4] )
		{
			_strGloveKind = "y";
			
			// Within each group the lowest bound gives rank 5 and the highest gives rank 1.
			if( rp <= RPLIST[0] )
			{
				_iGloveRank = 5;
			}
			else if( RPLIST[0] < rp && rp <= RPLIST[1] )
			{
				_iGloveRank = 4;
			}
			else if( RPLIST[1] < rp && rp <= RPLIST[2] )
			{
				_iGloveRank = 3;
			}
			else if( RPLIST[2] < rp && rp <= RPLIST[3] )
			{
				_iGloveRank = 2;
			}
			else if( RPLIST[3] < rp && rp <= RPLIST[4] )
			{
				_iGloveRank = 1;
			}
		}
		else if( RPLIST[4] < rp && rp <= RPLIST[9] )
		{
			_strGloveKind = "g";
			
			if( RPLIST[4] < rp && rp <= RPLIST[5] )
			{
				_iGloveRank = 5;
			}
			else if( RPLIST[5] < rp && rp <= RPLIST[6] )
			{
				_iGloveRank = 4;
			}
			else if( RPLIST[6] < rp && rp <= RPLIST[7] )
			{
				_iGloveRank = 3;
			}
			else if( RPLIST[7] < rp && rp <= RPLIST[8] )
			{
				_iGloveRank = 2;
			}
			else if( RPLIST[8] < rp && rp <= RPLIST[9] )
			{
				_iGloveRank = 1;
			}
		}
		else if( RPLIST[9] < rp && rp <= RPLIST[14] )
		{
			
			_strGloveKind = "b";
			
			if( RPLIST[9] < rp && rp <= RPLIST[10] )
			{
				_iGloveRank = 5;
			}
			else if( RPLIST[10] < rp && rp <= RPLIST[11] )
			{
				_iGloveRank = 4;
			}
			else if( RPLIST[11] < rp && rp <= RPLIST[12] )
			{
				_iGloveRank = 3;
			}
			else if( RPLIST[12] < rp && rp <= RPLIST[13] )
			{
				_iGloveRank = 2;
			}
			else if( RPLIST[13] < rp && rp <= RPLIST[14] )
			{
				_iGloveRank = 1;
			}
		}
		else if( RPLIST[14] < rp && rp <= RPLIST[19] )
		{
			
			_strGloveKind = "r";
			
			if( RPLIST[14] < rp && rp <= RPLIST[15] )
			{
				_iGloveRank = 5;
			}
			else if( RPLIST[15] < rp && rp <= RPLIST[16] )
			{
				_iGloveRank = 4;
			}
			else if( RPLIST[16] < rp && rp <= RPLIST[17] )
			{
				_iGloveRank = 3;
			}
			else if( RPLIST[17] < rp && rp <= RPLIST[18] )
			{
				_iGloveRank = 2;
			}
			else if( RPLIST[18] < rp && rp <= RPLIST[19] )
			{
				_iGloveRank = 1;
			}

		}
		else if( RPLIST[19] < rp && rp <= RPLIST[24] )
		{
			
			_strGloveKind = "d";
			
			if( RPLIST[19] < rp && rp <= RPLIST[20] )
			{
				_iGloveRank = 5;
			}
			else if( RPLIST[20] < rp && rp <= RPLIST[21] )
			{
				_iGloveRank = 4;
			}
			else if( RPLIST[21] < rp && rp <= RPLIST[22] )
			{
				_iGloveRank = 3;
			}
			else if( RPLIST[22] < rp && rp <= RPLIST[23] )
			{
				_iGloveRank = 2;
			}
			else if( RPLIST[23] < rp && rp <= RPLIST[24] )
			{
				_iGloveRank = 1;
			}

		}
		else if( RPLIST[24] < rp )
		{
			// This group has no upper bound: every total above RPLIST[24] gets letter m, and every
			// total above RPLIST[28] is rank 1, so 100000 gives "m1".
			_strGloveKind = "m";
			
			if( RPLIST[24] < rp && rp <= RPLIST[25] )
			{
				_iGloveRank = 5;
			}
			else if( RPLIST[25] < rp && rp <= RPLIST[26] )
			{
				_iGloveRank = 4;
			}
			else if( RPLIST[26] < rp && rp <= RPLIST[27] )
			{
				_iGloveRank = 3;
			}
			else if( RPLIST[27] < rp && rp <= RPLIST[28] )
			{
				_iGloveRank = 2;
			}
			else if( RPLIST[28] < rp )
			{
				_iGloveRank = 1;
			}
		}
		
		// The branches cover every integer, so the letter and rank are always set before the rank
		// digit is appended.
		_strGloveKind = _strGloveKind + "" + _iGloveRank;
		
		return _strGloveKind;
	}
}
