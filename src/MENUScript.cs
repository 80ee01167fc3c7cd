using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The menu scene's navigator. The state is static, so it lasts across scenes and is there before
/// the menu scene is: the current menu position, the language, the prefabs on screen. A prefab is
/// the view Resources/Prefabs/TARGET_MODE/name, shown with playPrefab and taken off with
/// removePrefab. In the menu scene one MENUScript object shows the current menu: the prefabs that
/// MenuDefinition.xml lists under "Prefab" (names separated by ',') for the entry of that
/// position, and the menu's list (a UIScrollList named "ScrollList..."), filled with the menu's
/// rows when it has a row prefab (see FillList).
/// </summary>
public class MENUScript : MonoBehaviour
{
	/// <summary>
	/// Menu positions. A menu position is also the index of the menu's entry in MenuDefinition.xml
	/// and in text table 99 (the menu titles), and the id of a main menu row in TextType.MENU_MAIN.
	/// </summary>
	public enum MENU_TYPE
	{
		/// <summary>Outside the menus.</summary>
		Scene_None = -1,
		Scene_Main = 0,
		SPEED = 1,
		ITEM = 2,
		MISSION = 3,
		GRANDPRIX = 4,
		/// <summary>5 to 7 wait for the game server: room list, rooms, waiting room (7).</summary>
		MULTIPLAY = 5,
		/// <summary>The garage opens on its character tab (8; 9 kart, 10 items).</summary>
		Scene_GarageMain = 8,
		/// <summary>The shop opens on its character tab (14; 15 kart, 16 items).</summary>
		SHOP = 14,
		RANKING = 17,
		MY_RANKING = 18,
		CASH = 20,
		CASH_CHARACTER = 21,
		CASH_KART = 22,
		CASH_ITEM = 23,
		CASH_TIRE = 24,
		CASH_FLAME = 25,
		/// <summary>The race's control panel: its ListPrefabFront is the pause prefab.</summary>
		GAME_CONTROL = 26,
	}

	/// <summary>Positions inside the garage, shop and settings (11 to 13 are the loadouts).</summary>
	public enum MENU_POS
	{
		KART_GARAGE_ITEM_SELECT_CHARACTER = 8,
		KART_GARAGE_ITEM_SELECT_KART = 9,
		GARAGE_ITEM_SELECT_ITEM = 10,
		KART_SHOP_ITEM_SELECT_CHARACTER = (int)MenuPos.MENU_SHOP_CHARACTOR,
		KART_SHOP_ITEM_SELECT_KART = (int)MenuPos.MENU_SHOP_KART,
		SHOP_ITEM_SELECT_ITEM = (int)MenuPos.MENU_SHOP_ITEM,
		SETTING_1 = 19,
	}

	/// <summary>
	/// The menus MenuScene loads a race's resources from when the race starts (CHANGE_SCENE);
	/// the trial is the mission menu, where the mission race starts.
	/// </summary>
	public const int MENU_POS_GARAGE = (int)MENU_TYPE.Scene_GarageMain;
	public const int MENU_POS_RANKING = (int)MENU_TYPE.RANKING;
	public const int MENU_POS_SHOP = (int)MENU_TYPE.SHOP;
	public const int MENU_POS_TRIAL = (int)MENU_TYPE.MISSION;
	public const int MENU_POS_MY_RANKING = (int)MENU_TYPE.MY_RANKING;

	/// <summary>A row of the main menu: the menu it opens and its image name.</summary>
	public struct MainMenuItem
	{
		public int id;
		public string name;

		public MainMenuItem(MENU_TYPE menu, string name)
		{
			this.id = (int)menu;
			this.name = name;
		}
	}

	/// <summary>The main menu's rows in list order; the image is image/common/main_menu_img_name.</summary>
	public static readonly MainMenuItem[] MAINMENU_ =
	{
		new MainMenuItem(MENU_TYPE.SPEED, "speed"),
		new MainMenuItem(MENU_TYPE.ITEM, "item"),
		new MainMenuItem(MENU_TYPE.MISSION, "mission"),
		new MainMenuItem(MENU_TYPE.GRANDPRIX, "grandprix"),
		new MainMenuItem(MENU_TYPE.MULTIPLAY, "multi"),
		new MainMenuItem(MENU_TYPE.Scene_GarageMain, "garage"),
		new MainMenuItem(MENU_TYPE.SHOP, "shop"),
		new MainMenuItem(MENU_TYPE.CASH, "cash"),
		new MainMenuItem(MENU_TYPE.RANKING, "ranking"),
	};

	/// <summary>The prefab folder under Resources/Prefabs for this device.</summary>
	public static string TARGET_MODE
	{
		get { return Application.platform == RuntimePlatform.IPhonePlayer ? "iphone" : "android"; }
	}

	/// <summary>The font effect of the menus' plain texts.</summary>
	public const string FONT_EFFECT = "normal";

	/// <summary>The language chosen (stored under "SELECTED_LANGUAGE"), "ko" until one is.</summary>
	public static string LANGUAGE
	{
		get
		{
			string language = PlayerPrefs.GetString("SELECTED_LANGUAGE", string.Empty);
			return language.Length > 0 ? language : "ko";
		}
	}

	public static MENUScript Instance { get; private set; }
	public static int currentMenuPos = (int)MENU_TYPE.Scene_Main;
	/// <summary>The current menu's list; null when it has none.</summary>
	public static UIScrollList list;

	/// <summary>The prefabs on screen, by name, each with its instances.</summary>
	static readonly Dictionary<string, List<GameObject>> played_ = new Dictionary<string, List<GameObject>>();
	/// <summary>The prefabs that the current menu put on screen.</summary>
	readonly List<string> menuPrefabs_ = new List<string>();
	int shownListIndex_ = -1;
	/// <summary>The selection of the list when the menu scene ended: the race's HUD reads its track by it.</summary>
	static int leftListIndex_;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		ShowMenu();
	}

	void OnDestroy()
	{
		if (Instance == this)
			Instance = null;
		leftListIndex_ = !ReferenceEquals(list, null) ? shownListIndex_ : 0;
		list = null;
	}

	/// <summary>
	/// When the list's selection moves, everything on screen gets RefreshList (the rows draw the
	/// selection, the explain panels show the selected entry).
	/// </summary>
	void Update()
	{
		int index = getListIndex();
		if (list != null && index != shownListIndex_)
		{
			shownListIndex_ = index;
			foreach (GameObject go in FindObjectsOfType<GameObject>())
			{
				if (go.transform.parent == null)
					go.BroadcastMessage("RefreshList", null, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	/// <summary>Takes the previous menu's prefabs off, puts the current menu's on and finds its list.</summary>
	void ShowMenu()
	{
		foreach (string name in menuPrefabs_)
			removePrefab(name);
		menuPrefabs_.Clear();

		string prefabs = MenuAssetDefinitionManager.Instance.GetXmlData("Prefab", currentMenuPos);
		if (!string.IsNullOrEmpty(prefabs))
		{
			foreach (string name in prefabs.Split(','))
			{
				if (name.Trim().Length > 0 && playPrefab(name.Trim()) != null)
					menuPrefabs_.Add(name.Trim());
			}
		}

		list = null;
		foreach (UIScrollList l in FindObjectsOfType<UIScrollList>())
		{
			if (l.name.StartsWith("ScrollList"))
			{
				list = l;
				break;
			}
		}
		FillList(MenuAssetDefinitionManager.Instance.GetXmlData("Asset", currentMenuPos));
		shownListIndex_ = getListIndex();

		// The ranking menu asks the game server for every ranking userData keeps; each reply
		// refreshes the rows.
		if (currentMenuPos == MENU_POS_RANKING)
		{
			foreach (int key in userData.Instance.mRankingDataDict.Keys)
			{
				MonoBehaviourMessage2Param<int, int> sMsg = (MonoBehaviourMessage2Param<int, int>)MonoBehaviourMessageFactory.Instance.GetMessage(MonoBehaviourMessageType.RUSHCLIENT_MESSAGE);
				sMsg.Initialize(key, CMDMESSAGE.TRACK_RANKING);
				MonoBehaviourExCenter.Instance.SendMessage((int)MonoBehaviourSortOrder.MENU_SCENE, (int)MonoBehaviourSortOrder.RUSH_CLIENT, sMsg);
			}
		}
	}

	/// <summary>
	/// An empty list of a menu that has a row prefab (list/list_ASSET_menu_front) gets one row a
	/// mission for the mission menu, one a track for the others; row i is named ROWPREFAB_i.
	/// </summary>
	static void FillList(string asset)
	{
		if (list == null || list.Count > 0 || string.IsNullOrEmpty(asset))
			return;
		string rowName = "list_" + asset + "_menu_front";
		GameObject row = (GameObject)Resources.Load("Prefabs/" + TARGET_MODE + "/list/" + rowName, typeof(GameObject));
		if (row == null)
			return;
		int count = currentMenuPos == (int)MENU_TYPE.MISSION
			? MissionAssetDefinitionManager.Instance.GetAssetCount()
			: TrackAssetDefinitionManager.Instance.GetAssetCount();
		FillRows(row, count, rowName + "_");
	}

	/// <summary>
	/// Empties the menu's list and gives it count rows of the row prefab, named PREFIX0, PREFIX1…;
	/// the row prefab is the menu's ListPrefabFront when none is given. Nothing without a list or row.
	/// </summary>
	public static void FillRows(GameObject row, int count, string prefix)
	{
		if (row == null)
		{
			string rowName = MenuAssetDefinitionManager.Instance.GetXmlData("ListPrefabFront", currentMenuPos);
			if (!string.IsNullOrEmpty(rowName))
				row = (GameObject)Resources.Load("Prefabs/" + TARGET_MODE + "/" + rowName, typeof(GameObject));
		}
		if (list == null || row == null)
			return;
		list.ClearList(true);
		for (int i = 0; i < count; i++)
		{
			IUIListObject item = list.CreateItem(row);
			if (item != null)
				item.gameObject.name = prefix + i;
		}
	}

	/// <summary>Opens a menu position (a MENU_TYPE or MENU_POS value).</summary>
	public static void SetCurrentMenu(int menu)
	{
		currentMenuPos = menu;
		KartOptions.Instance.SelectedMenu = (MENU_TYPE)menu;
		if (Instance != null)
			Instance.ShowMenu();
	}

	public static void GoBackToMainMenu()
	{
		SetCurrentMenu((int)MENU_TYPE.Scene_Main);
	}

	/// <summary>The MenuDefinition entry of the race's control panel.</summary>
	public static int getCtlMenuIndex()
	{
		return (int)MENU_TYPE.GAME_CONTROL;
	}

	/// <summary>
	/// The selected entry of the current menu's list: the item scrolled to (0 without a list);
	/// out of the menu scene, the one selected when it ended.
	/// </summary>
	public static int getListIndex()
	{
		if (Instance == null)
			return leftListIndex_;
		if (list == null || list.Count == 0)
			return 0;
		return Mathf.RoundToInt(Mathf.Clamp01(list.ScrollPosition) * (list.Count - 1));
	}

	/// <summary>
	/// Asks the game server for the room list, then opens the multiplayer menu once the network
	/// controller has stored the rooms and cleared KartManager's network flag.
	/// </summary>
	public void InvokeRoomList()
	{
		KartManager.Instance.SetNetworkProc(true);
		MonoBehaviourMessage2Param<int, int> sMsg = (MonoBehaviourMessage2Param<int, int>)MonoBehaviourMessageFactory.Instance.GetMessage(MonoBehaviourMessageType.RUSHCLIENT_MESSAGE);
		sMsg.Initialize(0, CMDMESSAGE.ROOM_LIST);
		MonoBehaviourExCenter.Instance.SendMessage((int)MonoBehaviourSortOrder.MENU_SCENE, (int)MonoBehaviourSortOrder.RUSH_CLIENT, sMsg);
		CancelInvoke("WaitRoomList");
		InvokeRepeating("WaitRoomList", 0.1f, 0.1f);
	}

	void WaitRoomList()
	{
		if (KartManager.Instance.GetNetworkProc())
			return;
		CancelInvoke("WaitRoomList");
		SetCurrentMenu((int)MENU_TYPE.MULTIPLAY);
	}

	/// <summary>Shows a prefab: an instance of Resources/Prefabs/TARGET_MODE/name (null if there is none).</summary>
	public static GameObject playPrefab(string name)
	{
		GameObject prefab = (GameObject)Resources.Load("Prefabs/" + TARGET_MODE + "/" + name, typeof(GameObject));
		if (prefab == null)
		{
			Debug.LogError("MENUScript: no prefab " + name);
			return null;
		}
		GameObject go = (GameObject)Object.Instantiate(prefab);
		List<GameObject> instances;
		if (!played_.TryGetValue(name, out instances))
		{
			instances = new List<GameObject>();
			played_.Add(name, instances);
		}
		instances.RemoveAll(g => g == null);
		instances.Add(go);
		return go;
	}

	/// <summary>Takes every shown instance of a prefab off the screen.</summary>
	public static void removePrefab(string name)
	{
		List<GameObject> instances;
		if (!played_.TryGetValue(name, out instances))
			return;
		foreach (GameObject go in instances)
		{
			if (go != null)
				Object.Destroy(go);
		}
		played_.Remove(name);
	}

	/// <summary>Puts on an owned asset: slot 0 takes a character, slot 1 a kart.</summary>
	public static void ChangeKartCharacter(int slot, int assetId)
	{
		if (slot == 0)
			KartOptions.Instance.Character = assetId;
		else if (slot == 1)
			KartOptions.Instance.Kart = assetId;
	}

	/// <summary>
	/// Puts an item on (wear true) in the slot its ItemDefinition "Wear" names (Hand, Head, Face,
	/// Kart), or takes it off (wear false): every item slot holding assetId is emptied. The slot
	/// type names the item slots as a whole.
	/// </summary>
	public static void WearItem(EquipedItemSlotType slot, int assetId, bool wear)
	{
		KartOptions options = KartOptions.Instance;
		if (!wear)
		{
			if (options.ItemHand == assetId) options.ItemHand = KartOptions.NO_ITEM;
			if (options.ItemHead == assetId) options.ItemHead = KartOptions.NO_ITEM;
			if (options.ItemFace == assetId) options.ItemFace = KartOptions.NO_ITEM;
			if (options.ItemKart == assetId) options.ItemKart = KartOptions.NO_ITEM;
			return;
		}
		AssetDefinition def = ItemAssetDefinitionManager.Instance.GetAssetDefinitionList().Find(d => d.GetAssetId() == assetId);
		switch (def == null ? null : def.GetXmlData("Wear"))
		{
		case "Hand": options.ItemHand = assetId; break;
		case "Head": options.ItemHead = assetId; break;
		case "Face": options.ItemFace = assetId; break;
		case "Kart": options.ItemKart = assetId; break;
		default: Debug.LogError("MENUScript.WearItem: item " + assetId + " has no slot to go on"); break;
		}
	}
}
