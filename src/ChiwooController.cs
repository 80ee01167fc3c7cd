/*
 * Spins a kart's two child fan transforms each frame, turning faster as the kart goes faster.
 * Update runs Initialize while the state is NOT_YET. Initialize looks for children named fan0 and
 * fan1 and for the parent's KartBasicController, then always sets FAIL or SUCCESS, so it runs
 * once. In FAIL, Update returns at once from then on. Speed comes from the GoPlayKart when the
 * controller has one, otherwise from the rigidbody's horizontal velocity.
 */
using UnityEngine;

public class ChiwooController : KartAttachedComponent
{
	private enum InitializeState
	{
		NOT_YET,
		FAIL,
		SUCCESS,
	}
	private InitializeState initializeState_;
	private Transform fan1_;
	private Transform fan2_;
	private KartBasicController controller_;
	
	private GoPlayKart goKart_;
	private float rotation_;
	
	public override string GetComponentName()
	{
		return "ChiwooController";
	}

	protected void Initialize()
	{
		foreach (Transform tr in transform)
		{			
			if (tr.name == "fan0")
			{
				fan1_ = tr;
			}
			else if (tr.name == "fan1")
			{
				fan2_ = tr;
			}
		}

		controller_ = transform.parent.gameObject.GetComponent<KartBasicController>();
		if (controller_ != null)
		{
			goKart_ = controller_.GetGoKart() as GoPlayKart;
		}

		if (fan1_ == null || fan2_ == null || controller_ == null)
		{
			initializeState_ = InitializeState.FAIL;
		}
		else
		{
			initializeState_ = InitializeState.SUCCESS;
		}
		Debug.Log(string.Format("Chiwoo Initialize Code : {0} {1} {2} {3}", 
		          initializeState_, (null == fan1_), (null == fan2_), (null == controller_)));
	}
	
	private void Update()
	{
		if (initializeState_ == InitializeState.NOT_YET)
		{
			Initialize();
		}
		
		if (initializeState_ == InitializeState.FAIL)
		{
			return;
		}

		float speed = 0;
		bool isMovingForward = true;
		if (goKart_ != null)
		{
			speed = goKart_.GetKartRealSpeed();
			isMovingForward = goKart_.IsMovingForward();
		}
		else
		{
			Vector3 velocity = controller_.rigidbody.velocity;
			velocity.y = 0;
			// Scaling by 3.6 turns metres per second into km/h, the same unit that
			// GetKartRealSpeed is compared against.
			speed = velocity.magnitude * 3.6f;
			isMovingForward = Vector3.Dot(velocity, controller_.transform.forward) > 0;
		}

		const float MaxRotation = 90f;
		// Per-frame turn grows linearly up to 90 degrees at speed 155. For example, 77.5 gives 45,
		// and any speed above 155 is capped at 90.
		float rotation = Mathf.Min(MaxRotation, speed * MaxRotation / 155f);
		
		rotation_ = rotation * (isMovingForward ? 1 : -1);
		fan1_.localRotation *= Quaternion.Euler(0, rotation_, 0);
		// The second fan turns the opposite way, so the two spin as a mirrored pair.
		fan2_.localRotation *= Quaternion.Euler(0, -rotation_, 0);
	}	
}
