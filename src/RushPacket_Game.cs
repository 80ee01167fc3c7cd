/*
 * Builds the request and reply messages exchanged with the game server, each class deriving from
 * RushPacket and calling the base header logic before its own body. WriteTo serializes a request's
 * fields in a fixed order. ReadFrom parses the reply, and most replies begin with an Int32
 * Response whose body is read only when it is zero. Strings travel as an Int16 byte count followed
 * by that many bytes. Repeated records arrive as a count, then entries that fill parallel lists or
 * struct arrays. Some writers draw on shared state (userData, RushServerInfo, PlayerPrefs, the
 * shop manager), and GCheckInPacket writes the room number back into it, so the read and write
 * order must match the server byte for byte.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;
using System.Text;
using System.Collections;
using StoreModule;

/// <summary>
/// Rush Game Vs Camp Packet
/// </summary>
public class RushVsCampPacket : RushPacket
{
	/// <summary>
	/// Zero means success; any other value leaves nType, nRedWin, nBlueWin and ResTime holding
	/// whatever they had before, which is their defaults on a new instance.
	/// </summary>
	public int Response;
	public short nType;
	public int nRedWin;
	public int nBlueWin;
	public string ResTime;
	
	public RushVsCampPacket() : base()
	{

	}

	/// <summary>
	/// The request carries only the base header, with no body fields after it.
	/// </summary>
	public override void WriteTo( BinaryWriter writer )
	{
	    base.WriteTo(writer);
	}

	public override void ReadFrom( BinaryReader reader )
	{
	    base.ReadFrom(reader);

		Response = reader.ReadInt32();

		if( Response == 0 ) 
		{
			nType = reader.ReadInt16();
			nRedWin = reader.ReadInt32();
			nBlueWin = reader.ReadInt32();
			// The Int16 is widened to int and gives the number of UTF-8 bytes that follow, so a
			// value of 10 consumes exactly 10 bytes for ResTime.
			int byteLen = reader.ReadInt16();
			
			ResTime = Encoding.UTF8.GetString( reader.ReadBytes( byteLen ) );
		}
	}
	
	public override String ToString()
	{
		return String.Format( "<RushVsCampPacket>");
	}
}

/// <summary>
/// Rush Game RoomList Packet
/// </summary>
public class RoomListPacket : RushPacket
{
	public int Response;
	public byte RoomType; //0 전체리스트 받음 1 친구리스트만 받음

	/// <summary>
	/// Number of room records in the reply; each of the nine per-room lists below, and FriendCnt,
	/// gets exactly this many entries.
	/// </summary>
	public short RoomListCount;

	public List <Int64> RoomNumber;
	public List <String> Name;
	public List <Int32> RushPoint;
	public List <short> TrackNumber;
	public List <byte> GameMode;
	public List <byte> UserCount;
	public List <byte> MaxuserCount;
	public List <int> UserWin;
	public List <int> UserLose;
	
	public struct User
	{
		public int CID;
		public string Name;
		public int RP;
		public int Lucci;
		public int Win;
		public int Lose;
		public byte	IsFriend;
	}
	
	/// <summary>
	/// Gains an array only for rooms whose friend count is above zero, so rooms with no friends add
	/// nothing here; to match an entry to its room, count the earlier rooms whose FriendCnt is
	/// above zero.
	/// </summary>
	public List< User[] > Friend;
	public List < short > FriendCnt;
	
	public int MyWin ;
	public int MyLose ;

	public RoomListPacket() : base()
	{
	}

	public RoomListPacket( byte Friend ) : base()
	{
		// RoomType is the only body field WriteTo sends.
		RoomType = Friend;
	}

	public override void WriteTo( BinaryWriter writer )
	{
	    base.WriteTo(writer);

		writer.Write( RoomType );
	}

	public override void ReadFrom( BinaryReader reader )
	{
	    base.ReadFrom(reader);
		
		Response = reader.ReadInt32();

		
		if( Response == 0 ) 
		{
			RoomListCount = reader.ReadInt16();
		
			// The lists are created fresh on each successful read, replacing any from an earlier
			// reply; on a non-zero Response they stay as they were, which is null on a new
			// instance.
			RoomNumber = new List <Int64>();
			Name = new List <String>();
			RushPoint = new List<Int32>();
			TrackNumber = new List<short>();
			GameMode = new List<byte>();
			UserCount = new List<byte>();
			MaxuserCount = new List<byte>();
			UserWin = new List<int>();
			UserLose = new List<int>();

			FriendCnt = new List<short>();
			Friend = new List<User[]>();
			
			// Each room record is 29 fixed bytes plus its name bytes and friend records, read
			// strictly in this order; for example, a 6-byte name and no friends consumes 35 bytes.
			for( int i = 0 ; i < RoomListCount ; i++ )
			{
				RoomNumber.Add( reader.ReadInt64() );

				short byteLen = reader.ReadInt16();
				Name.Add( Encoding.UTF8.GetString( reader.ReadBytes( byteLen ) ) );

				RushPoint.Add( reader.ReadInt32() );
				TrackNumber.Add( reader.ReadInt16() );			
				GameMode.Add( reader.ReadByte() );
				UserCount.Add( reader.ReadByte() );
				MaxuserCount.Add( reader.ReadByte() );
				UserWin.Add( reader.ReadInt32() );
				UserLose.Add( reader.ReadInt32() );

				FriendCnt.Add( reader.ReadInt16() );

				if( FriendCnt[i] > 0 ){

					// User is a struct, so each element is filled in place through
					// Friend[last][j]; copying an element to a local first would change only the
					// copy.
					Friend.Add( new User[ FriendCnt[i] ] );
					int last = Friend.Count - 1;

					// Each friend record is 23 fixed bytes plus its name bytes, and the records
					// follow the room's FriendCnt directly.
					for( int j = 0 ; j < FriendCnt[i] ; j++ ){

						Friend[last][j].CID = reader.ReadInt32();

						short FriendNameLen = reader.ReadInt16();
						Friend[last][j].Name = Encoding.UTF8.GetString( reader.ReadBytes( FriendNameLen ) );

						Friend[last][j].RP = reader.ReadInt32();
						Friend[last][j].Lucci = reader.ReadInt32();
						Friend[last][j].Win = reader.ReadInt32();
						Friend[last][j].Lose = reader.ReadInt32();
						Friend[last][j].IsFriend = reader.ReadByte();
					}
				}
				
			}

			// These two totals come after every room and friend record, so any miscounted record
			// above shifts them onto the wrong bytes.
			MyWin = reader.ReadInt32();
			MyLose = reader.ReadInt32();
		}
	}
	
	public override String ToString()
	{
		return String.Format( "<RoomListPacket>");
	}
	
}

/// <summary>
/// Rush Game Room Create Packet
/// </summary>
public class RoomCreatePacket : RushPacket
{
	public int Response;

	public short Track;
	public byte GameMode;
		
	public int RelayServerPort;
	public Int64 RoomNumber;
	public Int64 RoomTicket;
			
	public string RelayServerIP;

	public RoomCreatePacket() : base()
	{
	}

	/// <summary>
	/// Track and GameMode form the whole request body, written as an Int16 and then one byte.
	/// </summary>
	public RoomCreatePacket( short track , byte gameMode ) : base()
	{
		Track = track;
		GameMode = gameMode;
	}
	

	public override void WriteTo( BinaryWriter writer )
	{
	    base.WriteTo(writer);
		writer.Write( Track );
		writer.Write( GameMode );
	}

	public override void ReadFrom( BinaryReader reader )
	{
	    base.ReadFrom(reader);
		
		Response = reader.ReadInt32	();

		// On success the reply gives the room number, the relay server address as a
		// length-prefixed UTF-8 string, its port and a ticket; on failure these keep their prior
		// values.
		if( Response == 0 )
		{
			RoomNumber = reader.ReadInt64();

			short lenByte = reader.ReadInt16();
			RelayServerIP = Encoding.UTF8.GetString( reader.ReadBytes( lenByte ) );

			RelayServerPort = reader.ReadInt32();
			RoomTicket = reader.ReadInt64();
		}
	}
}

/// <summary>
/// Rush Game Heart Beat Packet
/// </summary>
public class RushHeartBeatPacket : RushPacket
{
	public Int64 TimeTick;
	public int nHeartTime;
	public RushHeartBeatPacket() : base()
	{
	}
	
	/// <summary>
	/// Writes nHeartTime before TimeTick, 12 bytes after the header. The reply has no Response
	/// code, only an Int64 that overwrites TimeTick.
	/// </summary>
	public override void WriteTo( BinaryWriter writer )
	{
		base.WriteTo(writer);
		writer.Write ( nHeartTime );
		writer.Write(TimeTick);
	}

	public override void ReadFrom( BinaryReader reader )
	{
		base.ReadFrom(reader);
		TimeTick = reader.ReadInt64();
	}
	
	public override String ToString()
	{
		return String.Format( "<RushHeartBeatPacket>");
	}	
}

/// <summary>
/// LobbyRecord Packet
/// </summary>
public class GetRecordPacket : RushPacket
{
	public int Response;

	public string UserID;
	public short	TrackCount;

	public List< short >	Track;
	public List< byte >		GameMode;
	public List< int >		Record;

	public GetRecordPacket() : base()
	{
	}
	
	/// <summary>
	/// Only the header is sent; UserID is not written.
	/// </summary>
	public override void WriteTo( BinaryWriter writer )
	{
		base.WriteTo(writer);
	}

	public override void ReadFrom( BinaryReader reader )
	{
		base.ReadFrom(reader);

		Response = reader.ReadInt32();

		if( Response == 0 )
		{
			Track = new List<short>();
			GameMode = new List<byte>();
			Record = new List<int>();
			
			TrackCount = reader.ReadInt16();
			
			// Each record is 7 bytes (Int16 track, byte mode, Int32 record), so a TrackCount of 4
			// consumes 28 bytes, and the three lists stay index-aligned.
			for( int i = 0; i < TrackCount; i++ ){
				Track.Add( reader.ReadInt16() );
				GameMode.Add( reader.ReadByte() );
				Record.Add( reader.ReadInt32() );
			}
		}
	}
}

/// <summary>
/// SingleCompensationPacket
/// </summary>
public class SingleCompensationPacket : RushPacket
{
	public int Response;

	public short	Track;
	public byte		GameMode;
	
	public byte		Level;
	public byte		Ranking;
	public short  	Kart;
	public short  	Character;
	
	public int 		Record;
	
	public short	ItemCount;
	
	public List< short >		ItemType;
	public List< short >		ItemID;

	public int RushPoint;
	public int Lucci;

	public SingleCompensationPacket() : base()
	{
	}
	
	public override void WriteTo( BinaryWriter writer )
	{
		base.WriteTo(writer);
		
		writer.Write( Track );
		writer.Write( GameMode );
		
		writer.Write( Level );
		writer.Write( Ranking );
		// Character goes on the wire before Kart, the reverse of the order the fields are declared
		// in.
		writer.Write( Character );
		writer.Write( Kart );
		
		writer.Write( Record );
		
		
		writer.Write( ItemCount );
		
		// ItemCount drives the loop, so ItemType and ItemID must each hold at least ItemCount
		// entries or indexing throws; each item adds 4 bytes.
		for( int i = 0; i < ItemCount; i++ )
		{
			writer.Write( ItemType[i] );
			writer.Write( ItemID[i] );
		}
	}
	
	public override void ReadFrom( BinaryReader reader )
	{
		base.ReadFrom(reader);
		
		Response = reader.ReadInt32();

		// The reply to a successful report is two Int32 values, RushPoint and then Lucci.
		if( Response == 0 ){
			RushPoint = reader.ReadInt32();
			Lucci = reader.ReadInt32();
		}
	}
	
	public override String ToString()
	{
		return String.Format( "<SingleCompensationPacket>");
	}
}

/// <summary>
/// GarageItemPacket
/// </summary>
public class GarageItemPacket : RushPacket
{
	public int Response;
	
	public int myItemCount;
	
	public List< int >		PurchasedID;
	public List< int >		ProductID;
	public List< short >	ItemType;
	public List< short >	ItemID;
	public List< byte >		ItemUseType;
	
	public List< int >		remainCount;
	
	public GarageItemPacket() : base()
	{
	}
	
	public override void WriteTo( BinaryWriter writer )
	{
		base.WriteTo(writer);
	}
	
	public override void ReadFrom( BinaryReader reader )
	{
		base.ReadFrom(reader);
		
		Response = reader.ReadInt32();

		if( Response == 0 )
		{
			myItemCount = reader.ReadInt32();
			
			PurchasedID = new List< int >();
			ProductID = new List< int >();
			ItemType = new List< short >();
			ItemID = new List< short >();
			ItemUseType = new List< byte >();
			
			remainCount = new List< int >();
			
			// Each owned item is 17 bytes (4+4+2+2+1+4), so a myItemCount of 3 consumes 51 bytes,
			// and all six lists share one index per item.
			for( int i = 0; i < myItemCount; i++ )
			{
				PurchasedID.Add( reader.ReadInt32() );
				ProductID.Add( reader.ReadInt32() );
				ItemType.Add( reader.ReadInt16() );
				ItemID.Add( reader.ReadInt16() );
				ItemUseType.Add( reader.ReadByte() );
				
				remainCount.Add( reader.ReadInt32() );
			}
		}
	}
	
	public override String ToString()
	{
		return String.Format( "<GarageItem>");
	}
}

/// <summary>
/// RecordUpdatePacket
/// </summary>
public class RecordUpdatePacket : RushPacket
{
	public int Response;
	
	public string	UserID;
	public short	Track;
	public byte		GameMode;
	public int		Record;
	public short	Level;

	public RecordUpdatePacket() : base()
	{
	}
	
	public RecordUpdatePacket( string userID, short track, byte gamemode, int recode, short level ) : base()
	{
		UserID = userID;
		Track = track;
		GameMode = gamemode;
		Record = recode;
		Level = level;
	}
	
	public override void WriteTo( BinaryWriter writer )
	{
		base.WriteTo(writer);
		
		// UserID is trimmed and encoded with Encoding.Default rather than UTF-8, so its bytes
		// depend on the runtime's default encoding; a null UserID throws on Trim.
		byte[] array = System.Text.Encoding.Default.GetBytes( UserID.Trim() );
		// The prefix is the encoded byte count, not the character count, and it is what tells the
		// reader where the string ends.
		writer.Write( (short)array.Length );
		writer.Write( array, 0, array.Length );
		writer.Write( Track );
		writer.Write( GameMode );
		writer.Write( Record );
		writer.Write( Level );
	}
	
	public override void ReadFrom( BinaryReader reader )
	{
		base.ReadFrom(reader);
		
		Response = reader.ReadInt32();
	}
	
	public override String ToString()
	{
		return String.Format( "<RecordUpdatePacket>");
	}
}

/// <summary>
/// RushMissionDataUpdatePacket
/// </summary>
public class MissionDataSave2Packet : RushPacket
{
	public int Response;
	
	public short			Track;
	public byte 			GameMode;
	public byte 			MissionCleared;
	public byte 			Ranking;
	public short  				Kart;
	public short  				Character;
	public int 				Record;
	public short				ItemCount;
	public List< short >	ItemType;
	public List< short >	ItemID;	
	
	public MissionDataSave2Packet() : base()
	{
	}
	
	public override void WriteTo( BinaryWriter writer )
	{
		base.WriteTo(writer);
		
		writer.Write( Track );
		writer.Write( GameMode );
		writer.Write( MissionCleared );
		writer.Write( Ranking );
		// Same layout as SingleCompensationPacket, with MissionCleared in Level's place, including
		// Character before Kart.
		writer.Write( Character );
		writer.Write( Kart );
		writer.Write( Record );
		
		writer.Write( ItemCount );
		
		// Logs the count and each item pair as it is written.
		Debug.Log( "Count : " + ItemCount );
		for( int i = 0; i < ItemCount; i++ )
		{
			writer.Write( ItemType[i] );
			writer.Write( ItemID[i] );
			
			Debug.Log( "type - " + ItemType[i] + " id - " + ItemID[i] );
		}
	}
	
	public override void ReadFrom( BinaryReader reader )
	{
		base.ReadFrom(reader);
		
		Response = reader.ReadInt32();
	}
	
	public override String ToString()
	{
		return String.Format( "<MissionDataSave2Packet>");
	}
}

/// <summary>
/// TrackRanking Packet
/// </summary>
public class TrackRankingPacket : RushPacket
{
	public int Response;
	public int myRanking;
	public int myRecord;
	
	public short 	myTrack;
	public byte		myMode;
	
	public short	TopRankCount;
	
	public struct TopRankInfo
	{
	    public int			Rank;
	    public short		Track;
		public byte			GameMode;
		public string		UserName;
		public int			Record;
	};
	
	public TopRankInfo [] toprankinfo;
	
	public TrackRankingPacket() : base()
	{
	}
	
	public override void WriteTo( BinaryWriter writer )
	{
		base.WriteTo(writer);
		
		writer.Write( myTrack );
		writer.Write( myMode );		
	}
	
	public override void ReadFrom( BinaryReader reader )
	{
		base.ReadFrom(reader);

		Response = reader.ReadInt32();

		if( Response == 0 )
		{
			myRanking = reader.ReadInt32	();

			// The reply echoes track and mode into myTrack and myMode, overwriting the values
			// WriteTo sent.
			myTrack = reader.ReadInt16	();
			myMode	= reader.ReadByte	();

			myRecord  = reader.ReadInt32	();
			
			TopRankCount = reader.ReadInt16();
			
			// A TopRankCount of 0 gives an empty array rather than null; each entry is 13 fixed
			// bytes plus its name bytes.
			toprankinfo = new TopRankInfo[TopRankCount];
			
			for( int i = 0 ; i < TopRankCount ; i++ ){
				// TopRankInfo is a struct, so fields are set directly on the array element rather
				// than on a copy.
				toprankinfo[i].Rank = reader.ReadInt32();
				toprankinfo[i].Track = reader.ReadInt16();
				toprankinfo[i].GameMode = reader.ReadByte();
				short userNameLen = reader.ReadInt16();
				toprankinfo[i].UserName = Encoding.UTF8.GetString( reader.ReadBytes( userNameLen ) );
				toprankinfo[i].Record = reader.ReadInt32();
			}
		}
	}
	
	public override String ToString()
	{
		return String.Format( "<TrackRankingPacket>");
	}

}

/// <summary>
/// Rush Game Purchase ItemPacket
/// </summary>
public class PurchaseItemPacket : RushPacket
{
	public int Response;

	public string 	Receipt;
	public int ProductID;
	public string BuyingTime;

	public int PurchaseID;

	public PurchaseItemPacket() : base()
	{
	}

	/// <summary>
	/// Takes the last receipt from the shop manager and writes it in a layout chosen by store type:
	/// signature and data as Int16-prefixed UTF-8, the product ID, then a 14-digit timestamp with
	/// no length prefix.
	/// </summary>
	public override void WriteTo( BinaryWriter writer )
	{
		base.WriteTo(writer);
		
		try
		{
			// 가장마지막 영수증 정보 -> 캐쉬 서버로 전송
			RSReceipt lastReceipt = RSShopMgr.Inst.GetLastReceipt(); 

			switch( iOSUtil.STORE_TYPE )
			{
				case 1:	// Google
				case 13:
				{
					// Both the prefix and the count passed to Write are the string's character
					// count, which matches the UTF-8 array only when every character encodes to
					// one byte.
					short signLen = (short)lastReceipt.Signature.Length;
					byte[] sign = System.Text.Encoding.UTF8.GetBytes( lastReceipt.Signature );
					
					short dataLen = (short)lastReceipt.Data.Length;
					byte[] data = System.Text.Encoding.UTF8.GetBytes( lastReceipt.Data );	
	
					DateTime DTStart = new System.DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
					// PurchaseTime is treated as milliseconds since the Unix epoch in UTC and then
					// shifted to local time; a value of 1000 lands one second past the epoch.
					DateTime DT = DTStart.AddMilliseconds( lastReceipt.PurchaseTime ).ToLocalTime();
	
					// Every part after the year is zero-padded to two digits, so a month of 3
					// becomes 03 and the text is 14 characters for any four-digit year.
					string curTime = string.Format("{0}{1:00}{2:00}{3:00}{4:00}{5:00}", DT.Year, DT.Month, DT.Day, DT.Hour, DT.Minute, DT.Second );
					byte[] array = System.Text.Encoding.UTF8.GetBytes( curTime );
	
					writer.Write( signLen );
					writer.Write( sign, 0, signLen );
					writer.Write( dataLen );
					writer.Write( data, 0, dataLen );
					writer.Write( lastReceipt.ProductID );
					writer.Write( array, 0, array.Length );
	
					break;
				}
				
				case 10:	// TstoreBilling
				case 11:	// uplus
				case 12:	// oKcashbag
				case 0:		// Apple
				{
					short signLen = (short)lastReceipt.Signature.Length;
					byte[] sign = System.Text.Encoding.UTF8.GetBytes( lastReceipt.Signature );
					
					short dataLen = (short)lastReceipt.Data.Length;
					byte[] data = System.Text.Encoding.UTF8.GetBytes( lastReceipt.Data );	
	
					// These store types stamp the device's current local time instead of a time
					// taken from the receipt.
					DateTime DT = System.DateTime.Now;
	
					string curTime = string.Format("{0}{1:00}{2:00}{3:00}{4:00}{5:00}", DT.Year, DT.Month, DT.Day, DT.Hour, DT.Minute, DT.Second );
					byte[] array = System.Text.Encoding.UTF8.GetBytes( curTime );
	
					writer.Write( signLen );
					writer.Write( sign, 0, signLen );
					writer.Write( dataLen );
					writer.Write( data, 0, dataLen );
					writer.Write( lastReceipt.ProductID );
					writer.Write( array, 0, array.Length );
	
					break;
				}
					
				// An unrecognised store type writes no body after the header.
				default:
					Debug.LogError( "_____# [RushPacket_Game - PurchaseItemPacket] Not Found Store Type" );
					break;
			}

		}
		catch( Exception e )
		{
			// Any exception, including one from a null receipt, is logged and swallowed, so
			// WriteTo returns normally with whatever part of the body was already written.
			Debug.LogError( "_____# [RushPacket_Game - PurchaseItemPacket] ERROR : " + e.ToString() );
		}
	}
	
	public override void ReadFrom( BinaryReader reader )
	{
		base.ReadFrom(reader);
		
		Response = reader.ReadInt32();
		
		if( Response == 0 )
		{
			PurchaseID = reader.ReadInt32();
		}
	}
	
	public override String ToString()
	{
		return String.Format( "<PurchaseItemPacket>");
	}
}

/// <summary>
/// Rush Game Lucci Buy ItemPacket
/// </summary>
public class LucciItemBuyPacket : RushPacket
{
	public int Response;
	public int productID;
	public int purchasedID;
	public int Lucci;
	
	public LucciItemBuyPacket() : base()
	{
	}

	public LucciItemBuyPacket( int ProductID ) : base()
	{
		productID = ProductID;
	}
	
	public override void WriteTo( BinaryWriter writer )
	{
		base.WriteTo(writer);
		writer.Write( productID );
	}
	
	public override void ReadFrom( BinaryReader reader )
	{
		base.ReadFrom(reader);
		
		Response = reader.ReadInt32();
		
		if( Response == 0 )
		{
			
			// Lucci comes before purchasedID; both are Int32, so swapping the reads would swap the
			// values without any error.
			Lucci = reader.ReadInt32();
			purchasedID = reader.ReadInt32();
		}
	}
	
	public override String ToString()
	{
		return String.Format( "<LucciItemBuyPacket>");
	}
}

/// <summary>
/// Rush Game Use ItemPacket
/// </summary>
public class UseItemPacket : RushPacket
{
	public int Response;
	public byte isCyletixIDLogin;
	public string UserID;
	
	public int PurchaseHistoryID;
	
	public int CurItemCount;
	
	public UseItemPacket() : base()
	{
	}
	
	public override void WriteTo( BinaryWriter writer )
	{
		base.WriteTo(writer);
		writer.Write( isCyletixIDLogin );
		// Encoded with Encoding.Default like RecordUpdatePacket, with an Int16 byte-count prefix.
		byte[] array = System.Text.Encoding.Default.GetBytes( UserID.Trim() );
		writer.Write( (short)array.Length );
		writer.Write( array, 0, array.Length );
		writer.Write( PurchaseHistoryID );
		
	}
	
	public override void ReadFrom( BinaryReader reader )
	{
		base.ReadFrom(reader);
		
		Response = reader.ReadInt32();
		
		if( Response == 0 )
		{
			// On success the server's PurchaseHistoryID replaces the one that was sent, and
			// CurItemCount follows it.
			PurchaseHistoryID = reader.ReadInt32();
			CurItemCount = reader.ReadInt32();
		}
	}
	
	public override String ToString()
	{
		return String.Format( "<UseItemPacket>");
	}
}

/// <summary>
/// GCheckInPacket
/// </summary>
public class GCheckInPacket : RushPacket
{
	public int Response;
	
	public string IP;
	public int Port;
	public long Ticket;

	public GCheckInPacket() : base()
	{
	}
	
	public override void WriteTo( BinaryWriter writer )
	{
		base.WriteTo(writer);		
		
		// The room number is read from the shared userData wait-room data, so it must be set
		// before this packet is written.
		writer.Write( userData.Instance.mWaitRoomData.RoomNumber );		
	}
	
	public override void ReadFrom( BinaryReader reader )
	{
		base.ReadFrom(reader);
		
		Response = reader.ReadInt32();
		
		if( Response == 0 )
		{
			// A successful reply writes the room number back into that shared object, so any code
			// reading it afterwards sees the server's value.
			userData.Instance.mWaitRoomData.RoomNumber = reader.ReadInt64();
			
			short lenByte = reader.ReadInt16();
			IP = Encoding.UTF8.GetString( reader.ReadBytes( lenByte ) );
			
			Port = reader.ReadInt32();
			Ticket = reader.ReadInt64();
		}
	}
}

/// <summary>
/// GSingleStart Packet
/// </summary>
public class GSingleStartPacket : RushPacket
{
	public short	Map;
	public byte		Mode;
	public byte		Level;
	public GSingleStartPacket() : base()
	{
	}
	
	/// <summary>
	/// Map, Mode and Level add 4 bytes after the header; ReadFrom reads only the header, so no
	/// reply body is parsed.
	/// </summary>
	public override void WriteTo( BinaryWriter writer )
	{
		base.WriteTo(writer);
		
		writer.Write( Map );
		writer.Write( Mode );
		writer.Write( Level );
	}
	
	public override void ReadFrom( BinaryReader reader )
	{
		base.ReadFrom(reader);
	}
}

/// <summary>
/// GAIGameEndPacket
/// </summary>
public class AIGameEndPacket : RushPacket
{
	public int Response;
	
	public Int64				RoomNumber;
	public short				UserCount;
	public List< string >		UserID;
	public List< byte >			Rank;
	public List< short >  		Character;
	public List< short >  		Kart;
	public List< int >			Record;
	public short				ItemCount;	
	public List< short >		UserItemType;
	public List< short >		UserItemIndex;
	public short PlayerCount;
	public List< string >  		PlayerID;
	public List< int >			RushPoint;
	public List< int >			Lucci;
	public List< byte >			Connected;

	public AIGameEndPacket() : base()
	{
	}
	
	public override void WriteTo( BinaryWriter writer )
	{
		base.WriteTo(writer);
		
		writer.Write( RoomNumber );
		// The user count is written as 1 and only element 0 of UserID, Rank, Character, Kart and
		// Record is sent, so each of those lists needs at least one entry.
		writer.Write ((short)1);

			byte[] array = System.Text.Encoding.Default.GetBytes( UserID[0].Trim() );
			writer.Write( (short)array.Length );
			writer.Write( array, 0, array.Length );
			writer.Write( Rank[0] );
			writer.Write( Character[0] );
			writer.Write( Kart[0] );
			writer.Write( Record[0] );
		
		
		// Item pairs follow the single user record, 4 bytes each, and UserItemType and
		// UserItemIndex need ItemCount entries.
		writer.Write( ItemCount );
		
		for( int i = 0; i < ItemCount; i++ )
		{
			writer.Write( UserItemType[i] );
			writer.Write( UserItemIndex[i] );
		}
	}
	
	public override void ReadFrom( BinaryReader reader )
	{
		base.ReadFrom(reader);
		Response = reader.ReadInt32();

		if( Response == 0 )
		{
				// Rank and Record are replaced with new empty lists, discarding the values used
				// for the request; PlayerID and Connected stay empty.
				PlayerID = new List< string >();
				RushPoint = new List< int >();
				Lucci = new List< int >();
				Rank = new List< byte >();
				Record = new List< int >();
				Connected = new List< byte >();
			
			PlayerCount = reader.ReadInt16();

				// Only one RushPoint and one Lucci value are read, whatever PlayerCount holds.
				RushPoint.Add( reader.ReadInt32() );
				Lucci.Add( reader.ReadInt32() );
		}
	}
	
	public override String ToString()
	{
		return String.Format( "<AIGameEndPacket>");
	}
}

/// <summary>
/// GSingleEndPacket
/// </summary>
public class GSingleEndPacket : RushPacket
{
	public short	Map;
	public byte		Mode;
	public byte		Level;
	public GSingleEndPacket() : base()
	{
	}
	
	/// <summary>
	/// Same 4-byte body as GSingleStartPacket, and the reply is likewise parsed for the header
	/// only.
	/// </summary>
	public override void WriteTo( BinaryWriter writer )
	{
		base.WriteTo(writer);
		
		writer.Write( Map );
		writer.Write( Mode );
		writer.Write( Level );
	}
	
	public override void ReadFrom( BinaryReader reader )
	{
		base.ReadFrom(reader);
	}
}

/// <summary>
/// GReLogin Packet
/// </summary>
public class GReLoginPacket : RushPacket
{
	public string		UserID;
	public int			RushPoint;
	public int			Lucci;
	public int			Win;
	public int			Lose;
	public int			TotalClearedMission;
	public string 		name;
	
	public int	myItemCount;
	
	public List< int >		PurchasedID;
	public List< int >		ProductID;
	public List< short >	ItemType;
	public List< short >	ItemID;
	public List< byte >		ItemUseType;
	
	public List< int >		remainCount;
	
	public int Response;
	
	public int	MpCharId;
	
	public GReLoginPacket() : base()
	{
	}
	public override void WriteTo( BinaryWriter writer )
	{
		base.WriteTo(writer);
		// The server key and ticket come from RushServerInfo, so that login state must exist
		// before this packet is written.
		writer.Write( RushServerInfo.serverInfo.GetLServerKey());
		writer.Write( RushServerInfo.serverInfo.m_ticket );
	}
	
	public override void ReadFrom( BinaryReader reader )
	{
		base.ReadFrom(reader);
		Response = reader.ReadInt32();
		
		if( Response == 0 )
		{
			RushPoint = reader.ReadInt32();
			Lucci = reader.ReadInt32();
			Win = reader.ReadInt32();
			Lose = reader.ReadInt32();
			TotalClearedMission = reader.ReadInt32();
			
			// The name is an Int16 byte count followed by UTF-8 bytes, read before the item count.
			short lenByte = reader.ReadInt16();
			name = Encoding.UTF8.GetString( reader.ReadBytes( lenByte ) );
			
			myItemCount = reader.ReadInt32();
			
			PurchasedID = new List< int >();
			ProductID = new List< int >();
			ItemType = new List< short >();
			ItemID = new List< short >();
			ItemUseType = new List< byte >();
			
			remainCount = new List< int >();
			
			// Item records use the same 17-byte layout as GarageItemPacket.
			for( int i = 0; i < myItemCount; i++ )
			{
				PurchasedID.Add( reader.ReadInt32() );
				ProductID.Add( reader.ReadInt32() );
				ItemType.Add( reader.ReadInt16() );
				ItemID.Add( reader.ReadInt16() );
				ItemUseType.Add( reader.ReadByte() );
				
				remainCount.Add( reader.ReadInt32() );
			}
			
			// MpCharId follows the last item, so it lands on the right bytes only if every item
			// record was consumed exactly.
			MpCharId = reader.ReadInt32();
		}
	}
}

/// <summary>
/// Rush Game Add Friend
/// </summary>
public class GFriendAddPacket : RushPacket
{
	public string 	strUserAccessToken;
	public int accessToken;

	public string 	strAddCharacterName;
	public int addcharName;

	public JSONObject kpJSONData;

	public int nResponse;

	public GFriendAddPacket() : base(){}

	public override void WriteTo( BinaryWriter writer )
	{
		base.WriteTo(writer);

		// Need User's Access Token
		byte[] acc_token = null;
		// A missing token key yields the default text, which is still sent.
		string strAccessToken = PlayerPrefs.GetString(NXMPLoginRegs.LOGRES_KEY_ACCESS_TOKEN, "-9");
		
		Debug.Log("_____@ [RushPacket_Game.cs] (GFriendAddPacket) Access Token Length : " + strAccessToken.Length);
		
		// The prefix and the written count are the untrimmed string's length, while the bytes come
		// from the trimmed string, so the token must have no surrounding whitespace and one byte
		// per character for them to agree.
		writer.Write( (short)strAccessToken.Length );
		acc_token = System.Text.Encoding.UTF8.GetBytes( strAccessToken.Trim() );
		writer.Write( acc_token, 0, strAccessToken.Length );

		// Add Character's Name
		string strAddCharacterName = PlayerPrefs.GetString("Add_CharName", string.Empty);
		// The character name is sized from its UTF-8 bytes, so multi-byte names go out whole; a
		// missing key sends a zero-length name.
		acc_token = System.Text.Encoding.UTF8.GetBytes( strAddCharacterName.Trim() );
		writer.Write( (short)acc_token.Length );
		writer.Write( acc_token, 0, (short)acc_token.Length );		

		Debug.Log("_____@ [RushPacket_Game.cs] (GFriendAddPacket) Add Character Name : " + strAddCharacterName + "( " + (short)acc_token.Length + " )");
	}

	public override void ReadFrom( BinaryReader reader )
	{
		base.ReadFrom(reader);
		
		nResponse = reader.ReadInt32();

		if( nResponse == 0 ){

			byte 	u08_result 	= 0;
			short 	n16_result	= 0;
			int 	n32_result	= 0;
			string	s_nick		= string.Empty;
			
			// keys and list are parallel ArrayLists, so each key must be added just before its
			// value to keep them aligned, and every value, numeric or not, is stored as a JSON
			// string.
			kpJSONData = new JSONObject();
			kpJSONData.type = JSONObject.Type.OBJECT;
			kpJSONData.keys = new ArrayList();
			kpJSONData.list = new ArrayList();

			n32_result = reader.ReadInt32();
			// The first Int32 is read and discarded; only the second becomes FriendID.
			n32_result = reader.ReadInt32();
			kpJSONData.keys.Add("FriendID");
			kpJSONData.list.Add(JSONObject.StringType(n32_result.ToString()));

			u08_result = reader.ReadByte();
			kpJSONData.keys.Add("IsBlock");
			kpJSONData.list.Add(JSONObject.StringType(u08_result.ToString()));
			
			n16_result = reader.ReadInt16();
			s_nick = Encoding.UTF8.GetString( reader.ReadBytes( n16_result ) );
			kpJSONData.keys.Add("NickName");
			kpJSONData.list.Add(JSONObject.StringType(s_nick));

			u08_result = reader.ReadByte();
			kpJSONData.keys.Add("IsOnline");
			kpJSONData.list.Add(JSONObject.StringType(u08_result.ToString()));

			n32_result = reader.ReadInt32();
			kpJSONData.keys.Add("Level");
			kpJSONData.list.Add(JSONObject.StringType(n32_result.ToString()));

			n32_result = reader.ReadInt32();
			kpJSONData.keys.Add("RP");
			kpJSONData.list.Add(JSONObject.StringType(n32_result.ToString()));

			Debug.Log("_____@ [RushPacket_Game.cs] GFriendAddPacket___ReadFrom(BinaryReader) success end : " + kpJSONData.print());
		}
	}
}

/// <summary>
/// Rush Game Remove Friend
/// </summary>
public class GFriendDeletePacket : RushPacket
{
	public int n32DeleteCharID;
	public int n32CharacterID;

	public int nResponse;

	public GFriendDeletePacket() : base(){}

	public override void WriteTo( BinaryWriter writer )
	{
		// header 설정
		base.WriteTo(writer);

		// 삭제할 캐릭터 아이디
		string s_char = PlayerPrefs.GetString("Delete_CharID", "0");
		// Int32.Parse throws on text that is not a whole number; a missing key parses the default
		// to 0, which is then sent.
		n32DeleteCharID = Int32.Parse(s_char);
		writer.Write(n32DeleteCharID);
	}

	public override void ReadFrom( BinaryReader reader )
	{
		base.ReadFrom(reader);

		nResponse = reader.ReadInt32();

		if( nResponse == 0 )
		{
			n32CharacterID = reader.ReadInt32();
		}
	}
}

/// <summary>
/// Rush Game Friend List
/// </summary>
public class GFriendListPacket : RushPacket
{
	public short n16FriendNum;
	
	public JSONObject kpJSONFriendList;
	
	public int nResponse;
	
	public GFriendListPacket() : base(){}
	
	public override void WriteTo( BinaryWriter writer )
	{
		base.WriteTo(writer);
	}
	
	public override void ReadFrom( BinaryReader reader )
	{
		base.ReadFrom(reader);
		
		nResponse = reader.ReadInt32();
		
		if( nResponse == 0 )
		{
			byte 	u08_result 	= 0;
			short 	n16_result	= 0;
			int 	n32_result	= 0;
			string	s_nick		= string.Empty;
			
			kpJSONFriendList = new JSONObject();
			// The result is a JSON array holding one object per friend, each with the same six
			// keys as GFriendAddPacket's reply.
			kpJSONFriendList.type = JSONObject.Type.ARRAY;
			kpJSONFriendList.list = new ArrayList();
			
			n16FriendNum = reader.ReadInt16();
			Debug.Log("_____@ [RushPacket_Game.cs] Friend Num : " + n16FriendNum);

			// A count of zero or less leaves the array empty, and it is still logged below.
			if( n16FriendNum > 0 )
			{
				for(	int n08_i = 0; n08_i < n16FriendNum; n08_i++	)
				{
					JSONObject kpFriend = new JSONObject();
					kpFriend.type = JSONObject.Type.OBJECT;
					kpFriend.keys = new ArrayList();
					kpFriend.list = new ArrayList();

					n32_result = reader.ReadInt32();
					// As in GFriendAddPacket, the first Int32 of each record is skipped and the
					// second becomes FriendID.
					n32_result = reader.ReadInt32();
					kpFriend.keys.Add("FriendID");
					kpFriend.list.Add(JSONObject.StringType(n32_result.ToString()));
					
					u08_result = reader.ReadByte();
					kpFriend.keys.Add("IsBlock");
					kpFriend.list.Add(JSONObject.StringType(u08_result.ToString()));
					
					n16_result = reader.ReadInt16();
					s_nick = Encoding.UTF8.GetString( reader.ReadBytes( n16_result ) );
					kpFriend.keys.Add("NickName");
					kpFriend.list.Add(JSONObject.StringType(s_nick));
					
					u08_result = reader.ReadByte();
					kpFriend.keys.Add("IsOnline");
					kpFriend.list.Add(JSONObject.StringType(u08_result.ToString()));
					
					n32_result = reader.ReadInt32();
					kpFriend.keys.Add("Level");
					kpFriend.list.Add(JSONObject.StringType(n32_result.ToString()));
					
					n32_result = reader.ReadInt32();
					kpFriend.keys.Add("RP");
					kpFriend.list.Add(JSONObject.StringType(n32_result.ToString()));

					kpJSONFriendList.list.Add(kpFriend);
				}
			}

			Debug.Log("_____@ [RushPacket_Game.cs] GFriendListPacket___ReadFrom(BinaryReader) success end : " + kpJSONFriendList.print());
		}
	}
}
