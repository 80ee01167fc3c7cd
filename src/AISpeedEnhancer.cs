/*
 * When a collider on the AI layer enters this trigger, the AI's speed controller is replaced with
 * one that lerps its delta tick from the current value to _goalDeltaTick and then holds it.
 */
using UnityEngine;

public class AISpeedEnhancer : MonoBehaviour
{
    public float _goalDeltaTick = 0.035f;
    public float _lerpDuration = 1.5f;
    public float _maintainDuration = 3.0f;    

    void OnTriggerEnter(Collider collider)
    {
        // Layer 9 gives a mask of 512, so the test passes only when LayerConst.AI equals that
        // single bit.
        int layerMask = 1 << collider.gameObject.layer;
        if (layerMask == (int)LayerConst.AI) {
            // The AIController is looked up on the parent of the entering collider, not on the
            // collider itself.
            AIController aiController = (AIController)collider.transform.parent.gameObject.GetComponent(typeof(AIController));
            if (aiController != null) {
                float curDeltaTick = aiController.GetCurrentDeltaTick();
                aiController.SetSpeedController(
                    new MaintainedLerpSpeedController(curDeltaTick, _goalDeltaTick, _lerpDuration, _maintainDuration));
            }
        }
    }
}
