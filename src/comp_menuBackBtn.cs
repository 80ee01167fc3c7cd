/*
 * Handles the menu back button. Start finds the child button menuBack_Btn and makes this component
 * its invoke target. clickBtn uses MENUScript.currentMenuPos to decide whether to return to the
 * main scene.
 */
using UnityEngine;

public class comp_menuBackBtn : MonoBehaviour {

	
	GameObject go;
	Component[] btnArray;
	
	public UIButton Btn;

	#region UNITY_FUNC
	// Use this for initialization
	void Start () 
	{
		go = transform.parent.gameObject;
		btnArray = go.GetComponentsInChildren(typeof(UIButton), true);
		
		for ( int i = 0; i < btnArray.Length; i++ )
		{
			if ( btnArray[i].name == "menuBack_Btn")
			{
				Btn = (UIButton)btnArray[i];
				Btn.scriptWithMethodToInvoke = this;
			}		
		}
	}
	
	void clickBtn()
	{
        bool bBack = false;
        switch (MENUScript.currentMenuPos)
		{
        case 11: // 로드아웃 스토리메뉴
        case 12: // 로드아웃 멀티메뉴
        case 13: //  로드아웃 빠른대전메뉴
			// For positions 11 to 13, the heart timer is set to 60 and the kart viewer is rebuilt
			// and shown from the saved options, even when the back step is then blocked.
			KartOptions.Instance.CheckHeartTime = 60;
            GUIKartViewer.Instance.ChangeKartCharacter((byte)KartOptions.Instance.Kart, (byte)KartOptions.Instance.Character, 
                                                        (byte)KartOptions.Instance.ItemHand, (byte)KartOptions.Instance.ItemHead, (byte)KartOptions.Instance.ItemFace,
                                                      (byte)KartOptions.Instance.ItemKart);
            GUIKartViewer.Instance.Show();

            // Back is blocked while network processing is in progress.
            bBack = !KartManager.instance_.GetNetworkProc();
			break;
		case (int)MENUScript.MENU_TYPE.MULTIPLAY:
		case 6:
        case 7:
            bBack = !KartManager.Instance.isNetworkProcessing;

            break;
        default:
			bBack = true;
            break;
		}
		
		if (bBack)
		{
			// The shop purchase popup is removed before the switch to the main scene.
			MENUScript.removePrefab("popupShopPurchase");
			MENUScript.SetCurrentMenu((int)MENUScript.MENU_TYPE.Scene_Main);
		}
	}
	
	#endregion
}
