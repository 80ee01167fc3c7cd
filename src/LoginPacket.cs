using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Login request and reply; the field order on both sides is the wire layout and must match the
/// server.
/// </summary>
public class LoginPacket : RushPacket{
	public byte isUserAgree;		// 약관 동의여부
	public byte isCyletixIDLogin;		// 1 : 회원 ID, 0 : guest
	public string UserID;			// 사용자 ID
	public int RushPoint;			// 코인5 수
	public int Lucci;				// 골드 수
	public int Win;					// 승리 수
	public int Lose;				// 패배 수
	public int TotalClearedMission;	// 클리어 횟수
	public string name;				// 사용자 이름(2.0이상 버전에서 추가)
	public int myItemCount;			// 사용자가 구입한 아이템 수(2.0이상 버전에서 추가)
	public List<int> PurchasedID;	// 사용자 구입ID(DB PK값)(2.0이상 버전에서 추가)
	public List<int> ProductID;		// 상품ID(2.0이상 버전에서 추가)
	public List<short> ItemType;	// 상품타입(2.0이상 버전에서 추가)
	public List<short> ItemID;		// 상품개별코드(2.0이상 버전에서 추가)
	public List<byte> ItemUseType;	// 상품사용타입(2.0이상 버전에서 추가)
	public List<int> remainCount;	// 구매수량
	public byte Response;			//0:성공,

	public LoginPacket() : base() {}
	
	/// <summary>
	/// ID and name are trimmed before sending, so a null argument throws.
	/// </summary>
	public LoginPacket(byte CyletixIDLogin, string ID, string Name) : base() {
		isCyletixIDLogin = CyletixIDLogin;
		UserID = ID.Trim();
		name = Name.Trim ();
	}

	public override void WriteTo(BinaryWriter writer) {
		base.WriteTo(writer);

		//IDLogin 체크 
		writer.Write(isCyletixIDLogin);

		//최초 실행 체크
		if (KartOptions.Instance.IsFirstRun ()) {
			// The first-run flag is 1 when IsFirstRun() is true and 0 otherwise.
			writer.Write ((byte)1);
		} else {
			writer.Write ((byte)0);
		}

		//약관 체크
		writer.Write((byte)KartOptions.Instance.EulaAgreed);
		
		//LTE서비스 여부 확인위한 유심정보 확인
		writer.Write((byte)iOSUtil.IsLteService());

		// The ID is sent as an Int16 byte count followed by its bytes. The strings after the name
		// are sent as an Int16 character count followed by that many bytes, which assumes one
		// byte per character.
		byte[] record = Encoding.Default.GetBytes (UserID);
		writer.Write((Int16)(record.Length));	// ID길이
		writer.Write(record, 0, record.Length);

		//사용자 이름(2.0이상 버전에서만 추가됨)
		record = Encoding.UTF8.GetBytes(name);
		// Unlike the other strings, the name's prefix is its UTF-8 byte count, so two Hangul
		// syllables give 6.
		writer.Write((Int16)(record.Length));
		writer.Write (record, 0, record.Length);

		//단말기 고유ID 패킷길이변경
		string deviceUniqueIdentifier = SystemInfo.deviceUniqueIdentifier;
		writer.Write((Int16)(deviceUniqueIdentifier.Length));	// 단말기ID길이
		record = Encoding.Default.GetBytes(deviceUniqueIdentifier.Trim());
		writer.Write(record, 0, deviceUniqueIdentifier.Length);
		
		//지역 코드
		string deviceLocale = iOSUtil.Locale();
		writer.Write((Int16)(deviceLocale.Length));	//지역코드길이
		record = Encoding.Default.GetBytes(deviceLocale.Trim());
		writer.Write(record, 0, deviceLocale.Length);

		// default Language
		string defaultLanguage = KartOptions.Instance.DefaultLanguage;
		writer.Write((Int16)(defaultLanguage.Length));	//언어코드길이
		record = Encoding.Default.GetBytes(defaultLanguage.Trim());
		writer.Write(record, 0, defaultLanguage.Length);
		
		//디바이스 모델명 
		string deviceModel = SystemInfo.deviceModel;
		writer.Write((Int16)(deviceModel.Length));	//모델명길이
		record = Encoding.Default.GetBytes(deviceModel.Trim());
		writer.Write(record, 0, deviceModel.Length);
		
		//OS 버전
		string operatingSystem = SystemInfo.operatingSystem;
		// Capped at 50 characters, so a 60-character OS string sends only its first 50.
		if (operatingSystem.Length > 50) {
			operatingSystem = operatingSystem.Substring(0, 50);
		}
		writer.Write((Int16)(operatingSystem.Length));	//OS명길이
		record = Encoding.Default.GetBytes(operatingSystem);
		writer.Write(record, 0, operatingSystem.Length);
		
		//ApplicationID 
		string applicationID = KartOptions.Instance.ApplicationID;
		writer.Write((Int16)(applicationID.Length));	//ApplicationID길이
		record = Encoding.Default.GetBytes(applicationID.Trim());
		writer.Write(record, 0, applicationID.Length);

		//버전정보 확인
		string version = KartOptions.Instance.ProgramVersion;
		writer.Write((Int16)(version.Length));	//버전명길이
		record = Encoding.Default.GetBytes(version.Trim());
		writer.Write(record, 0, version.Length);
	}
	
	public override void ReadFrom(BinaryReader reader) {
		base.ReadFrom(reader);
		
		// Only a 0 reply carries data; otherwise the remaining fields and lists keep their earlier
		// values.
		Response = reader.ReadByte();
		if (Response == 0) {
			RushPoint = reader.ReadInt32();		
			Lucci = reader.ReadInt32 ();
			Win = reader.ReadInt32();		
			Lose = reader.ReadInt32 () ;
			TotalClearedMission = reader.ReadInt32 ();	
			Int16 nameLength = reader.ReadInt16 ();
			name = Encoding.UTF8.GetString(reader.ReadBytes(nameLength));
			myItemCount = reader.ReadInt32 ();

			PurchasedID = new List<int>();
			ProductID = new List<int>();
			ItemType = new List<short>();
			ItemID = new List<short>();
			ItemUseType = new List<byte>();
			remainCount = new List<int>();
			// Each item is 17 bytes (4+4+2+2+1+4) and fills one entry in every list at the same
			// index, and a count of 0 or less leaves them empty.
			for(int i=0; i<myItemCount; i++){
				PurchasedID.Add (reader.ReadInt32 ());
				ProductID.Add (reader.ReadInt32 ());
				ItemType.Add (reader.ReadInt16 ());
				ItemID.Add (reader.ReadInt16 ());
				ItemUseType.Add (reader.ReadByte());
				remainCount.Add (reader.ReadInt32 ());
			}

		}
	}

	public override string ToString () {
		return string.Format ("<RushLoginPacket>" +
			" UserID={0} RushPoint={1} Lucci={2} Win={3} Lose={4} name={5}",
		                      UserID, RushPoint, Lucci, Win, Lose, name);
	}
}
