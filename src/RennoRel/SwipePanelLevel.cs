/*
 * Slides a panel horizontally after the pointer while isOn, easing toward the drag offset and
 * clamping x between leftBorderX and half the screen width. SetActiveSwipe(true) records the
 * pointer and panel start positions the drag is measured from.
 */
using UnityEngine;


namespace RennoRel
{
	public class SwipePanelLevel : MonoBehaviour
	{
		public bool isOn;
		public float leftBorderX;
		public float speed = 1f;

		private Transform tr;
		private Vector3 target;
		private Vector3 targetStart;
		private Vector3 posStart;
	
		float px;
	
		public SwipePanelLevel() {}
	
		void Awake()
		{
			tr = GetComponent<Transform>();
		}
	
		public void SetActiveSwipe(bool b)
		{
			isOn = b;
		
			if(!isOn) return;
		
			targetStart = Input.mousePosition;
			posStart = tr.position;
			px = tr.position.x;
		}
	
		void Update()
		{
			if(!isOn) return;
		
			target = posStart + new Vector3((Input.mousePosition - targetStart).x, 0, 0);
		
			// px is eased rather than snapped, and clamping also resets px so easing continues
			// from the border.
			px = Mathf.Lerp(px, target.x, Time.deltaTime * speed);
		
			tr.position = new Vector3(px, tr.position.y, tr.position.z);
		
			int rightBorderX = Screen.width / 2;
		
			if(leftBorderX > tr.position.x)
			{
				tr.position = new Vector3(leftBorderX, tr.position.y, tr.position.z);
				px = leftBorderX;
			}
			else
			{
				if(tr.position.x > rightBorderX)
				{
					tr.position = new Vector3(rightBorderX, tr.position.y, tr.position.z);
					px = rightBorderX;
				}
			}
		}
	}
}
