/*
 * Scrolls the notice from iOSUtil.cKartNotice leftward like a ticker. Start sets the text, records
 * its rendered width and original x, and moves it to x 350. Update then shifts it 0.8 units left
 * each frame and wraps it back to 350 once it passes its original x by a full width.
 */
using UnityEngine;

public class comp_top_display : MonoBehaviour
{
	private SpriteText display_text;
	private float fMaxWidth;
	private float fStartPos;
	private float fRestartPos = 350.0f;
	private float fOneStep = 0.8f;

	// Use this for initialization
	private void Init ()
	{
		GameObject go = transform.gameObject;
		Component[] spriteTextArray = go.GetComponentsInChildren (typeof(SpriteText), true);

		foreach (SpriteText st in spriteTextArray) {
			if (st.name == "top_text") {
				display_text = st;

				display_text = fontManager.changeFont(display_text, KartOptions.Instance.DefaultLanguage, "normal");
			}
		}
	}

	// Use this for initialization
	void Start ()
	{
		Init ();

		// When no notice is set, the width and start stay 0, so Update still scrolls the label and
		// wraps it whenever x drops below 0.
		if (iOSUtil.cKartNotice != null) {
			display_text.Text = iOSUtil.cKartNotice.Trim();
			fMaxWidth = display_text.renderer.bounds.size.x;
			fStartPos = display_text.transform.position.x;

			display_text.transform.position = new Vector3(fRestartPos, display_text.transform.position.y, display_text.transform.position.z);
		}
	}

	// Update is called once per frame
	void Update ()
	{
		display_text.transform.position = new Vector3(display_text.transform.position.x - fOneStep, display_text.transform.position.y, display_text.transform.position.z);

		// For example, with an original x of 0 and a width of 200, the wrap comes when x falls
		// below -200, about 688 frames after starting at 350.
		if (display_text.transform.position.x < fStartPos - fMaxWidth) {
			display_text.transform.position = new Vector3(fRestartPos, display_text.transform.position.y, display_text.transform.position.z);
		}
	}
}
