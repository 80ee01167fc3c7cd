using UnityEngine;

/// <summary>
/// The name tags shown over the karts: one texture per filled kart slot of the next race, named
/// after its driver and sized to the name. Built by the loader scene before the track loads.
/// </summary>
public class NameTextureManager
{
    public const int CHAR_WIDTH = 16;
    public const int TEXTURE_HEIGHT = 32;

    public static NameTextureManager instance_ = null;

    public static NameTextureManager Instance
    {
        get
        {
            if (instance_ == null)
            {
                instance_ = new NameTextureManager();
            }
            return instance_;
        }
    }

    private Texture2D[] textures_ = new Texture2D[0];

    /// <summary>
    /// Rebuilds the tags from KartManager's race parameters; empty slots get none.
    /// </summary>
    public void BuildTexture()
    {
        KartParameter[] karts = KartManager.Instance.parameter_.kart_;
        textures_ = new Texture2D[karts.Length];
        for (int i = 0; i < karts.Length; ++i)
        {
            if (karts[i] == null)
            {
                continue;
            }
            string name = karts[i].name_ ?? string.Empty;
            Texture2D texture = new Texture2D(Mathf.Max(1, name.Length) * CHAR_WIDTH, TEXTURE_HEIGHT);
            texture.name = name;
            texture.Apply();
            textures_[i] = texture;
        }
    }
}
