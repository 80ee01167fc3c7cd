/// <summary>
/// Screen aspect ratios from widest to narrowest, with -1 for unknown.
/// </summary>
public enum ASPECT_RATIO
{
    ASPECTRATIO_UNKNOWN = -1	,
	ASPECTRATIO_17TO9			,
    ASPECTRATIO_16TO9			,
    ASPECTRATIO_5TO3			,
    ASPECTRATIO_8TO5			,
    ASPECTRATIO_3TO2			,
    ASPECTRATIO_4TO3			,
    ASPECTRATIO_5TO4			,
};
