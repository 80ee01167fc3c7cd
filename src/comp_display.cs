using UnityEngine;

public class comp_display : MonoBehaviour {

	private UIScrollList scroll;
	private UIListItem[] list_item = new UIListItem[2];
	private SpriteText[] st_item = new SpriteText[2];
	private int nTextLenght;

	/// <summary>
	/// Finds the ticker parts by object name. A part that is missing leaves its field null.
	/// </summary>
	void Init(){
		GameObject go = transform.gameObject;
		Component[] scrollArray = go.GetComponentsInChildren(typeof(UIScrollList), true);
		foreach (UIScrollList obj in scrollArray) {
			
			if(obj.name == "dis_ScrollList")
			{
				scroll = obj;
			}
		}
		
		Component[] item = go.GetComponentsInChildren(typeof(UIListItem), true);
		foreach (UIListItem obj in item) {
			
			if(obj.name == "dis_item0")
			{
				list_item[0] = obj;
			}
			else if(obj.name == "dis_item1")
			{
				list_item[1] = obj;
			}
		}
		
		Component[] sptxt = go.GetComponentsInChildren(typeof(SpriteText), true);
		foreach (SpriteText obj in sptxt) {
			
			if(obj.name == "dis_text0")
			{
				st_item[0] = obj;

				// changeFont returns the object to keep, so the field takes its result.
				st_item[0] = fontManager.changeFont(st_item[0],KartOptions.Instance.DefaultLanguage,"normal");
			}
			else if(obj.name == "dis_text1")
			{
				st_item[1] = obj;

				st_item[1] = fontManager.changeFont(st_item[1],KartOptions.Instance.DefaultLanguage,"normal");
			}
		}
	}

	// Use this for initialization
	void Start () {
		Init ();

		if (iOSUtil.cKartNotice != null)
		{
			nTextLenght = iOSUtil.cKartNotice.Length;
			// Both list items show the same notice, so one can follow the other as the ticker
			// scrolls.
			st_item [0].Text = st_item [1].Text = iOSUtil.cKartNotice;
		}
		// Repositions all the visible items in the scrollList
		scroll.RepositionItems ();
		// Starts the ticker off screen before the first frame.
		scroll.ScrollPosition = -1.0f;
	}
	
	// Update is called once per frame
	void Update () {
		// Scroll speed falls as the notice gets longer. A 100 character notice moves 0.0025 per
		// frame.
		// With no notice there is nothing to scroll.
		if (nTextLenght > 0)
			scroll.ScrollListTo (scroll.ScrollPosition + (0.25f/nTextLenght));

        if (st_item[0].IsHidden()) 
		{
			scroll.RepositionItems();
			// Restarts further back than the starting position of -1.0.
			scroll.ScrollPosition = -1.5f;
		}
	}
}
