using UnityEngine;

/// <summary>
/// Base of a scene's main script. Its Start makes it the current stage of StageController; when
/// StageController.ChangeStage has faded out, the stage gets a CHANGE_SCENE message and answers
/// with ReadyToChangeScene once it has prepared the change, which then loads the next scene.
/// </summary>
public class MonoBehaviourStage : MonoBehaviourEx
{
    protected override void Start()
    {
        base.Start();
        StageController.Instance.RegistStage(this);
    }

    /// <summary>
    /// Tells StageController that this stage is ready to leave: the next stage's scene loads.
    /// </summary>
    protected void ReadyToChangeScene()
    {
        StageController.Instance.ReadyToChangeScene(this);
    }
}
