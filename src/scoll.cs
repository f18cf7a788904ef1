/*
 * Turns a mouse or single-touch drag into one runner action per press. The press position is
 * stored, and while the button is held the drag from that point is measured and passed to
 * player.self.SetAnimationID.
 */
using UnityEngine;

public class scoll : MonoBehaviour
{
public	static scoll	self;
	private player	myplayerScript;
	private float tapTimeWindow;
	private Vector2	mouse = Vector2.zero;	
	private Vector3	mouseUp = Vector3.up;
	private float	tapTimeDelta = 0.3f; //Time allowed between two taps 
	private int		lastFingerId = -1;
	void Awake()
	{
		self=this;
	}
	void Update () 
	{
		
		int touchindex = Input.touchCount;
		if (tapTimeWindow > 0){
			
			tapTimeWindow -= Time.deltaTime;
			return;
		}else{ 
			if (Input.GetMouseButtonDown(0) && mouse == Vector2.zero){				
				mouse = Input.mousePosition;	
			
			}
		}
		//检测滑动
		if (Input.GetMouseButton(0))
		{				
			Vector3 mouseUp = Input.mousePosition;	
			if(mouse == Vector2.zero)return;
			// Vertical drags are tested first, need 25 pixels and are skipped while
			// player.self.ifTurn is set; sideways drags need only 5. A drag of 30 up and 10 left
			// gives ID 0. Zeroing mouse ends the gesture until the next press.
			if (mouseUp.y-mouse.y >=25 && !player.self.ifTurn){
				player.self.SetAnimationID(0);
				mouse = Vector2.zero;	
			}else if (mouse.y-mouseUp.y >= 25 && !player.self.ifTurn){
				player.self.SetAnimationID(3);
				mouse = Vector2.zero;	
			}else if (mouse.x-mouseUp.x >=5){
				player.self.SetAnimationID(1);
				mouse = Vector2.zero;
			}else if (mouseUp.x-mouse.x >=5){
				player.self.SetAnimationID(2);
				mouse= Vector2.zero;
			}
		}
		if (Input.GetMouseButtonUp(0)){
			mouse = Vector2.zero;	
		}
	}
}
