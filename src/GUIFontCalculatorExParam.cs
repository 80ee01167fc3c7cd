using UnityEngine;

/// <summary>
/// Holds per-character widths plus the widget's UV rectangles before and after adjustment.
/// </summary>
public class GUIFontCalculatorExParam
{
    public float[][] widths_;	// [文字][ドット番地]幅
    public float	 height_;	// 文字の高さ

	// ウィジェット加工パラメータ
    public Vector2	 basePos_;	// 左下UVを基準とした座標
	public Rect		 uvRect_;	// 変更後のuvRect
	public Rect		 orgRect_;	// 変更前のRect

	public string	 fontString_;	// 何に使っているフォントなのかわかるように
}
