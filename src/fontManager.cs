/*
 * Loads a font text and its texture from Resources into static fields shared by all callers, then
 * applies both to a SpriteText's material; setFont reuses the cached pair, changeFont reloads
 * first.
 */
using UnityEngine;

public class fontManager : MonoBehaviour
{
	static TextAsset fontTxt;
	static Texture2D texture;

    public static void loadFont(SpriteText st, string lang, string effect)
    {
        // For lang "en" and effect "normal": "i18n/Fonts/en-normal-txt"; the texture path lacks
        // "-txt".
        string txtPath = string.Format("i18n/Fonts/{0}-{1}-txt", lang, effect);
        string texturePath = string.Format("i18n/Fonts/{0}-{1}", lang, effect);
        fontTxt = (TextAsset)Resources.Load(txtPath);
        texture = (Texture2D)Resources.Load(texturePath, typeof(Texture2D));
    }

    public static SpriteText setFont(SpriteText st, string lang, string effect)
    {
        // Once a font is cached, lang and effect are ignored here until changeFont reloads.
        if (fontTxt == null) {
            loadFont(st, lang, effect);
        }
        st.renderer.material.SetTexture("_MainTex", texture);
        st.SetFont(fontTxt, st.renderer.material);
        return st;
    }

    public static SpriteText changeFont(SpriteText st, string lang, string effect)
    {
        loadFont(st, lang, effect);
        return setFont(st, lang, effect);
    }

    public static SpriteText changeFont(SpriteText st, string lang)
    {
        string effect = "normal";
        return changeFont(st, lang, effect);
    }
	
}
