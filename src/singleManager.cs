/*
 * Prepares a single-player race and queues its asset bundles. LoadResources chooses the track from
 * the options by game type or mode, fills the kart slots in KartManager's parameter_ with the
 * player and AI opponents, and then collects asset paths for the track, each kart body, each
 * character and the player's equipped items. It passes every collected path to
 * ResourceLoader.RequestAssetBundle. The GetRandomAsset calls that pick AI kart bodies depend on
 * which of the track's medal times the player's best ghost time reaches. AI characters come from a
 * random list that excludes the player's character, with a mission rival placed first.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class singleManager
{
	public static singleManager instance_;
	public static string singleInfo = null;

	public static singleManager Instance
	{
		get
		{
			if (instance_ == null){
				instance_ = new singleManager();
			}
			
			return instance_;
		}
	}

	/// <summary>
	/// Reads gameType_ and gameMode_ from parameter_, so these must be set before the call. Writes
	/// track_, startPositions_, maxLap_ and kart_ back into parameter_.
	/// </summary>
	public void LoadResources()
	{
		// set the track based on the game type
		if ( KartManager.Instance.parameter_.gameType_ == GameType.MISSION  )
		{
			// The mission type is checked first, so a mission uses the mission track whatever
			// gameMode_ holds. If no branch matches, track_ keeps its previous value.
			KartManager.Instance.parameter_.track_ = (byte) (KartOptions.Instance.SelectMissionTrack);
		}
		else if ( KartManager.Instance.parameter_.gameMode_ == GameMode.ITEM_MODE )
		{
			KartManager.Instance.parameter_.track_ = (byte) (KartOptions.Instance.SelectItemTrack);
		}
		else if ( KartManager.Instance.parameter_.gameMode_ == GameMode.SPEED_MODE )
		{
			KartManager.Instance.parameter_.track_ = (byte) (KartOptions.Instance.SelectSpeedTrack);
		}
		
		// MAX_KART is reset to the player count on each call, and the start position list and the
		// slot clearing below are sized from it.
		KartManager.MAX_KART = KartManager.PLAYER_MAX_KART;
		
		
        // Start positions follow slot order; with 6 karts they are 0, 1, 2, 3, 4, 5.
        List<int> startPositions = new List<int>();
        for( int i = 0; i < KartManager.MAX_KART; ++i )
        {
            startPositions.Add( i );
        }
        
        KartManager.Instance.parameter_.startPositions_ = startPositions;
		
		int length = 0;
		
		// Clears every slot so karts from an earlier setup don't carry over.
		for ( int i = 0; i < KartManager.MAX_KART; ++i )
		{
			KartManager.Instance.parameter_.kart_[i] = null;
		}
		
		// A multi-single race fills MAX_MULTIKART slots; every other type fills MAX_KART.
		if (KartManager.Instance.parameter_.gameType_ == GameType.MULTI_SINGLE)
		{
			length = KartManager.MAX_MULTIKART;
		}
		else
		{
			length = KartManager.MAX_KART;
		}
		
		string playerName = KartOptions.Instance.DefaultUserName;
		playerName = playerName.Replace("=", "..");
		
		// The shadow id is the kart definition's Shadow field, parsed as an int and cast to a
		// byte.
		byte shadowId = (byte) int.Parse(KartAssetDefinitionManager.Instance.GetXmlDataById("Shadow",KartOptions.Instance.Kart));
		
			KartManager.Instance.parameter_.kart_[KartManager.PLAYER_KART_IDX] = new KartParameter((byte) KartOptions.Instance.Kart, 
				shadowId,
				(byte) KartOptions.Instance.Character, 
				playerName,
				PlayerType.PLAYER, String.Empty,
				(byte)KartOptions.Instance.ItemHand,
				(byte)KartOptions.Instance.ItemHead, (byte)KartOptions.Instance.ItemFace, (byte)KartOptions.Instance.ItemKart);
		
		
		KartManager.Instance.CheckDirectory();
		
		TrackAssetDefinition track = (TrackAssetDefinition) TrackAssetDefinitionManager.Instance.GetAssetDefinition( 
			KartManager.Instance.parameter_.track_	);
		
		// The lap count is read from the row at MENUScript.getListIndex(), not looked up by
		// track_.
		string max_lap = TrackAssetDefinitionManager.Instance.GetXmlData("Maxlap", MENUScript.getListIndex() );
			
		KartManager.Instance.parameter_.maxLap_ = int.Parse(max_lap);
			
		byte track_index = KartManager.Instance.parameter_.track_;
		GameMode mode = KartManager.Instance.parameter_.gameMode_;
		
		GhostFilenameInfo info = KartOptions.Instance.GetBestInfo( track_index, (int) mode );
		
		
		List<int> kartIndex = new List<int>();
		
		// random set the kart index	
		if ( info == null )
		{
			// default ai kart body will be random if there's no ghost
			KartAssetDefinitionManager.Instance.GetRandomAsset(1, UnityEngine.Random.Range(1, 3), ref kartIndex);
			// Pads kartIndex with body 0 until it holds length - 1 entries, one for each AI slot.
			// Example: with length 6 and 2 entries already present, 3 zeros are added, for 5.
			for (int i = 0, length2 = length - 1 - kartIndex.Count; i < length2; ++i )
			{
				kartIndex.Add( 0 );
			}
			
		}
		else
		{
			float[] condition = null;
			if (KartManager.Instance.parameter_.gameType_ == GameType.MISSION)
			{
				condition = track.GetMedalTime( GameMode.MISSION_MODE );
			}
			else
			{
				condition = track.GetMedalTime( mode );
			}
			
			// condition holds three medal times, tested from index 2 down to 0, and the first one
			// the best time is at or under decides the branch. Example: medal times {60, 50, 40}
			// and a best of 45 fail 40 and pass 50, so the second branch runs.
			if ( info.finishTime_ <= condition[2] )
			{
				KartAssetDefinitionManager.Instance.GetRandomAsset(3, UnityEngine.Random.Range(3, 6), ref kartIndex);
				KartAssetDefinitionManager.Instance.GetRandomAsset(2, 10, ref kartIndex);
				KartAssetDefinitionManager.Instance.GetRandomAsset(2, 10, ref kartIndex);
				KartAssetDefinitionManager.Instance.GetRandomAsset(2, 10, ref kartIndex);
			}
			else if ( info.finishTime_ <= condition[1] )
			{
				KartAssetDefinitionManager.Instance.GetRandomAsset(2,  UnityEngine.Random.Range(3, 6), ref kartIndex);
				KartAssetDefinitionManager.Instance.GetRandomAsset(1, 10, ref kartIndex);
				KartAssetDefinitionManager.Instance.GetRandomAsset(1, 10, ref kartIndex);
				KartAssetDefinitionManager.Instance.GetRandomAsset(1, 10, ref kartIndex);
			}
			else if ( info.finishTime_ <= condition[0] )
			{
				KartAssetDefinitionManager.Instance.GetRandomAsset(2, UnityEngine.Random.Range(0, 2), ref kartIndex);
				KartAssetDefinitionManager.Instance.GetRandomAsset(1, 10, ref kartIndex);
				KartAssetDefinitionManager.Instance.GetRandomAsset(1, 10, ref kartIndex);
				KartAssetDefinitionManager.Instance.GetRandomAsset(1, 10, ref kartIndex);
				KartAssetDefinitionManager.Instance.GetRandomAsset(1, 10, ref kartIndex);
				KartAssetDefinitionManager.Instance.GetRandomAsset(1, 10, ref kartIndex);
			}
			else
			{
				// default ai kart body if no medal time was reached.
				KartAssetDefinitionManager.Instance.GetRandomAsset(1, UnityEngine.Random.Range(1, 3), ref kartIndex);
				// Adds ten zero bodies whatever length is, unlike the no-ghost branch, which pads
				// to exactly length - 1.
				for (int i = 0, length2 = 10; i < length2; ++i )
				{
					kartIndex.Add( 0 );
				}
				
				Debug.Log("________________KartBodySettingType : DEFAULT");
			}
		}
		
		if ( Debug.isDebugBuild )
		{
			string kartParam = "KartBodyIndex : ";
			foreach ( int data in kartIndex )
			{
				kartParam += string.Format(" {0} ", data);
			}
		}
		
		
		
		List<int> charList;
			// The pool holds every character index except the player's. An AI may not repeat the
			// player, but the mission rival is moved to the front.
			TelvimexUtil.GetRandomList( 0, CharacterAssetDefinitionManager.Instance.GetAssetCount() - 1, out charList );
		charList.Remove(KartManager.Instance.parameter_.kart_[KartManager.PLAYER_KART_IDX].character_);
		
		if (KartManager.Instance.parameter_.gameType_ == GameType.MISSION)
		{
			// For a mission, track_ was set from the mission track selection, and it is reused
			// here as the mission row index.
			int mission = KartManager.Instance.parameter_.track_;
			string vsCharacter = MissionAssetDefinitionManager.Instance.GetXmlData("Vs", mission);
			int val = CharacterAssetDefinitionManager.Instance.GetAssetIndex( vsCharacter );
			// The index is looked up before this check; when Vs is "0" the random order stands.
			// Removing before inserting keeps the rival from appearing twice.
			if (vsCharacter != "0")
			{
				charList.Remove(val);
				charList.Insert(0, val);
			}
					
	
		}
		
		
		// idx counts AI slots only, so kartIndex and charList are read from 0 even though the
		// player slot is skipped. Example: with the player in slot 0, slot 1 takes kartIndex[0]
		// and charList[0], which puts a mission rival in the first AI slot.
		int idx = 0;
		
		for ( int i = 0; i < length; ++i )
		{
			if ( i == KartManager.PLAYER_KART_IDX )
				continue;
			
			byte body = (byte) kartIndex[idx];
			byte character = (byte) charList[idx];
			
			idx++;
			
			string user;
			if (KartManager.Instance.parameter_.gameType_ == GameType.MULTI_SINGLE)
			{
				// In multi-single, names come from the user data entry keyed by the slot number;
				// otherwise they come from the character definition's Name.
				user = userData.Instance.mUserDataDict[(ushort)i].Name;
			}
			else
			{
				user = CharacterAssetDefinitionManager.Instance.GetAssetDefinition( character).Name;	
			}
			
			// shadowId is reused from the player's lookup and overwritten for each AI body.
			shadowId = (byte) int.Parse(KartAssetDefinitionManager.Instance.GetXmlDataById("Shadow",body));
			
			Debug.Log("kartbody : " + body + " character : " + character + " shadowIdx : " + shadowId);
			
			KartManager.Instance.parameter_.kart_[i] = new KartParameter(body, 
				shadowId, character, user, PlayerType.AI, String.Empty,(byte)0,(byte)0,(byte)0,(byte)0);
			
			
		}
		
		List<string> list = new List<string>();
		// Track asset paths go in first; the loop below appends each kart's paths to the same
		// list.
		TrackAssetDefinitionManager.Instance.GetAssets( KartManager.Instance.parameter_.track_, ref list );
		
		for ( int i = 0; i < length; ++i )
		{
			KartParameter param = KartManager.Instance.parameter_.kart_[i];
			if ( param == null )
				continue;
			
			// index_ is derived from body_ through GetAssetIndexById, and that index, not the body
			// id, is used for the kart asset lookup.
			param.index_ = (byte) KartAssetDefinitionManager.Instance.GetAssetIndexById( param.body_) ;		
			KartAssetDefinitionManager.Instance.GetAssets( param.index_, ref list );
			CharacterAssetDefinitionManager.Instance.GetAssets( param.character_, ref list );
			// Only the player slot loads worn items; AI karts were built with 0 in every item
			// slot.
			if ( i == KartManager.PLAYER_KART_IDX )
			{
				// A slot below zero or equal to NO_ITEM means nothing is equipped there.
				if (param.itemHand_ > -1 && param.itemHand_ != KartOptions.NO_ITEM )
				{
					ItemAssetDefinitionManager.Instance.GetAssets( param.itemHand_, ref list );
				}
				if (param.itemHead_ > -1 && param.itemHead_ != KartOptions.NO_ITEM)
				{
					ItemAssetDefinitionManager.Instance.GetAssets( param.itemHead_, ref list );
				}
				if (param.itemFace_ > -1 && param.itemFace_ != KartOptions.NO_ITEM)
				{
					ItemAssetDefinitionManager.Instance.GetAssets( param.itemFace_, ref list );
				}
				if (param.itemKart_ > -1 && param.itemKart_ != KartOptions.NO_ITEM)
				{
					ItemAssetDefinitionManager.Instance.GetAssets( param.itemKart_, ref list );
				}
			}
		}
		
		// Each collected path is requested in list order: track first, then each kart in slot
		// order.
		foreach ( string path in list )
		{
			ResourceLoader.Instance.RequestAssetBundle( path );
		}
		
		// Debug builds also log the full path list, one path per line.
		if ( Debug.isDebugBuild )
		{
			string assets = string.Empty;
			
			foreach ( string path in list )
			{
				assets = assets + path + "\n";
			}
			
			Debug.Log( "### LOAD RESOURCE ###\n" + assets );
		}
	}

}
