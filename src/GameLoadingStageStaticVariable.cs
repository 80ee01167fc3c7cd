/// <summary>
/// Survives scene loads: prevStage_ is the stage that was current before the last
/// StageController.ChangeStage (NONE until the first change, so the menu knows a first entry).
/// </summary>
public static class GameLoadingStageStaticVariable
{
    public static StageType prevStage_ = StageType.NONE;
}
