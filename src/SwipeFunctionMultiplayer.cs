/*
 * Turns horizontal swipes, from the first touch or from the left mouse button, into a
 * three-position carousel of the Lahore, Agra and New_Dehli buttons. Two counters hold the
 * position, and each accepted swipe animates the button scales with iTween over two seconds. Only
 * the right-most position enables newDehliButton. The touch path records swapped positions in the
 * Vector3 fields, while the mouse path moves all three buttons 53 units with Transform.Translate.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SwipeFunctionMultiplayer : MonoBehaviour {
	Vector2 firstPressPos;
	Vector2 secondPressPos;
	Vector2 currentSwipe;
	Vector3 oldAgraScale;
	Vector3 newAgraScale;
	Vector3 oldLahoreScale;
	Vector3 newLahoreScale;
	Vector3 oldDehliScale;
	Vector3 newDehliScale;
	public Button newDehliButton;
	Transform parent;
	Transform child_to_swap_with_1;
	Transform child_to_swap_with_2;
	bool swipeRight;
	public Button Lahore;
	public Button Agra;
	public Button New_Dehli;
	public GameObject point1;
	public GameObject point2;
	/// <summary>
	/// The two counters always sum to 2, because each accepted swipe adds 1 to one and subtracts 1
	/// from the other: (1,1) is the middle position, left=2 is the Agra end and right=2 is the
	/// New_Dehli end.
	/// </summary>
	int right_swipe_count = 1;
	int left_swipe_count = 1;
	float agra_x, dehli_x, lahore_x;
	/// <summary>
	/// Remembered button positions, seeded in Start and swapped in pairs by the touch branches.
	/// </summary>
	Vector3 LahoreTransform;
	Vector3 NewDehliTransform;
	Vector3 AgraTransform;
	Vector3 TempTransform;
	Vector2 touchDeltaPosition;

  /* Use this for initialization */
  void Start() {

    // newDehliButton stays disabled until two right swipes from the start reach the right=2
    // position.
    newDehliButton.enabled = (false);



    Debug.Log("At Start - Left Swipe Count : " + left_swipe_count);
    Debug.Log("At Start - Right Swipe Count : " + right_swipe_count);

    swipeRight = false;
    parent = GetComponent<Transform>();
    lahore_x = Lahore.transform.position.x;
    dehli_x = New_Dehli.transform.position.x;
    agra_x = Agra.transform.position.x;

    LahoreTransform = Lahore.transform.position;
    NewDehliTransform = New_Dehli.transform.position;
    AgraTransform = Agra.transform.position;
    Debug.Log("lahore position: " + Lahore.transform.position);
    Debug.Log("agra position: " + Agra.transform.position);
    Debug.Log("newDehli position: " + New_Dehli.transform.position);
  }

  void FixedUpdate() {}

  void Update() {
    // Only the first touch is read; its start position is kept from the Began frame until Ended,
    // when the drag vector is measured.
    if (Input.touches.Length > 0) {
      Touch t = Input.GetTouch(0);

      if (t.phase == TouchPhase.Began) {
        firstPressPos = new Vector2(t.position.x, t.position.y);

      }
      if (t.phase == TouchPhase.Ended) {
        secondPressPos = new Vector2(t.position.x, t.position.y);
        currentSwipe = new Vector3(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);

        // After normalizing, a swipe counts as horizontal only when |y| < 0.5, which is within 30
        // degrees of the x axis. A drag of (-100, 30) becomes about (-0.96, 0.29) and is a left
        // swipe, while (-100, 80) gives y ≈ 0.62 and is ignored. A zero-length tap normalizes to
        // (0,0) and matches neither branch.
        currentSwipe.Normalize();
        if (currentSwipe.x < 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f) {

          Debug.Log("left swipe");
		  // The guard stops at the Agra end: with left already 2, the swipe is dropped and only
		  // the counts are logged.
		  if(left_swipe_count>=0 && left_swipe_count<2){
			  left_swipe_count++;
			  right_swipe_count--;
		  // Coming back from the New_Dehli end to the middle, Lahore grows to 15.03466 and the
		  // other two shrink to 8.350061.
		  if(right_swipe_count == 1 && left_swipe_count == 1){
			 newDehliButton.enabled = (false);
			Debug.Log("Left=1, Right=1, Left Swipe");   
			newAgraScale = new Vector3(8.350061F, 8.350061F, 0);
			iTween.ScaleTo(Agra.gameObject,newAgraScale,2);
			newLahoreScale = new Vector3(15.03466F, 15.03466F, 0);
			iTween.ScaleTo(Lahore.gameObject,newLahoreScale,2);
			newDehliScale = new Vector3(8.350061F, 8.350061F, 0);
			iTween.ScaleTo(New_Dehli.gameObject,newDehliScale,2);
			TempTransform = New_Dehli.transform.position;
			NewDehliTransform = Lahore.transform.position;
			LahoreTransform = TempTransform;
		  }
		  
		  // Moving from the middle to the Agra end enlarges Agra and shrinks Lahore; New_Dehli was
		  // already made small on the way to the middle.
		  if(right_swipe_count == 0 && left_swipe_count == 2){
			  Debug.Log("Left=2, Right=0, Left Swipe");
			  newDehliButton.enabled = (false);
		  oldAgraScale = Agra.transform.localScale;
		  newAgraScale = new Vector3(15.03466F, 15.03466F, 0);
		  iTween.ScaleTo(Agra.gameObject,newAgraScale,2);
		  newLahoreScale = new Vector3(8.350061F, 8.350061F, 0);
		  iTween.ScaleTo(Lahore.gameObject,newLahoreScale,2);
		  TempTransform = Lahore.transform.position;
		  LahoreTransform = Agra.transform.position;
		  AgraTransform = TempTransform;
		  }
		  
			}
			Debug.Log("Left Swipe Count : " + left_swipe_count);
			Debug.Log("Right Swipe Count : " + right_swipe_count);
			
          
        }
        if (currentSwipe.x > 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f) {
			
          Debug.Log("right swipe");

		  // Mirror of the left-swipe guard: at right=2, further right swipes are ignored.
		  if(right_swipe_count >=0 && right_swipe_count < 2){
			  right_swipe_count ++;
			  left_swipe_count --;
		  if(right_swipe_count == 1 && left_swipe_count == 1){
			  Debug.Log("Left=1, Right=1, Right Swipe"); 
			  newDehliButton.enabled = (false);
		 newAgraScale = new Vector3(8.350061F, 8.350061F, 0);
		 iTween.ScaleTo(Agra.gameObject,newAgraScale,2);
		 newLahoreScale = new Vector3(15.03466F, 15.03466F, 0);
		 iTween.ScaleTo(Lahore.gameObject,newLahoreScale,2);
		 newDehliScale = new Vector3(8.350061F, 8.350061F, 0);
		 iTween.ScaleTo(New_Dehli.gameObject,newDehliScale,2);
		 TempTransform = Lahore.transform.position;
		 LahoreTransform = Agra.transform.position;
		 AgraTransform = TempTransform;
		  }
		  
		  // Reaching the New_Dehli end is the one case that enables newDehliButton; every other
		  // transition disables it.
		  if(right_swipe_count == 2 && left_swipe_count == 0){
			  Debug.Log("Left=0, Right=2, Right Swipe");
			  Debug.Log("New dehli will be prominent");
			  newDehliButton.enabled = (true);
		newLahoreScale = new Vector3(8.350061F, 8.350061F, 0);
		iTween.ScaleTo(Lahore.gameObject,newLahoreScale,2);
		newDehliScale = new Vector3(15.03466F, 15.03466F, 0);
		iTween.ScaleTo(New_Dehli.gameObject,newDehliScale,2);
		TempTransform = Lahore.transform.position;
		LahoreTransform = New_Dehli.transform.position;
		NewDehliTransform = TempTransform;
		  }
		
			Debug.Log("Right Swipe Count : " + right_swipe_count);
			Debug.Log("Left Swipe Count : " + left_swipe_count);
			}
        }

      }
    }
	
	// The mouse path repeats the touch logic, using the press and release of button 0 in place of
	// the touch phases.
	if (Input.GetMouseButtonDown(0)) {

      firstPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
      swipeRight = false;

    }
    if (Input.GetMouseButtonUp(0)) {
      secondPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
      currentSwipe = new Vector2(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);

      currentSwipe.Normalize();
      if (currentSwipe.x < 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f) {

        Debug.Log("left swipe from mouse click");
		if(left_swipe_count>=0 && left_swipe_count<2){
			  left_swipe_count++;
			  right_swipe_count--;
		  if(right_swipe_count == 1 && left_swipe_count == 1){
			 newDehliButton.enabled = (false);
			Debug.Log("Left=1, Right=1, Left Swipe");   
			newAgraScale = new Vector3(8.350061F, 8.350061F, 0);
			iTween.ScaleTo(Agra.gameObject,newAgraScale,2);
			newLahoreScale = new Vector3(15.03466F, 15.03466F, 0);
			iTween.ScaleTo(Lahore.gameObject,newLahoreScale,2);
			newDehliScale = new Vector3(8.350061F, 8.350061F, 0);
			iTween.ScaleTo(New_Dehli.gameObject,newDehliScale,2);
			// Unlike the touch path, the mouse path shifts all three buttons along their local x
			// axis. Each accepted left swipe moves the row by -53 and each right swipe by +53, so
			// going from the New_Dehli end to the Agra end adds -106 in total.
			Lahore.transform.Translate(new Vector3(-53,0,0));
			New_Dehli.transform.Translate(new Vector3(-53,0,0));
			Agra.transform.Translate(new Vector3(-53,0,0));
			
		  }
		  
		  if(right_swipe_count == 0 && left_swipe_count == 2){
			  Debug.Log("Left=2, Right=0, Left Swipe");
			  newDehliButton.enabled = (false);
		  oldAgraScale = Agra.transform.localScale;
		  newAgraScale = new Vector3(15.03466F, 15.03466F, 0);
		  iTween.ScaleTo(Agra.gameObject,newAgraScale,2);
		  newLahoreScale = new Vector3(8.350061F, 8.350061F, 0);
		  iTween.ScaleTo(Lahore.gameObject,newLahoreScale,2);
		  Debug.Log("translation chal gae :-D");
		  // The Agra-end transition applies the same -53 shift to all three buttons after starting
		  // the scale tweens.
		  Agra.transform.Translate(new Vector3(-53,0,0));
			Lahore.transform.Translate(new Vector3(-53,0,0));
			New_Dehli.transform.Translate(new Vector3(-53,0,0));
		  }
		  
			}
			Debug.Log("Left Swipe Count : " + left_swipe_count);
			Debug.Log("Right Swipe Count : " + right_swipe_count);
			
          
        }
        if (currentSwipe.x > 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f) {
			
          Debug.Log("right swipe from mouse click");
		  
		  
		  if(right_swipe_count >=0 && right_swipe_count < 2){
			  right_swipe_count ++;
			  left_swipe_count --;
		  if(right_swipe_count == 1 && left_swipe_count == 1){
			  Debug.Log("Left=1, Right=1, Right Swipe");
			  newDehliButton.enabled = (false);
		 newAgraScale = new Vector3(8.350061F, 8.350061F, 0);
		 iTween.ScaleTo(Agra.gameObject,newAgraScale,2);
		 newLahoreScale = new Vector3(15.03466F, 15.03466F, 0);
		 iTween.ScaleTo(Lahore.gameObject,newLahoreScale,2);
		 newDehliScale = new Vector3(8.350061F, 8.350061F, 0);
		 iTween.ScaleTo(New_Dehli.gameObject,newDehliScale,2);
		 Lahore.transform.Translate(new Vector3(53,0,0));
			Agra.transform.Translate(new Vector3(53,0,0));
			New_Dehli.transform.Translate(new Vector3(53,0,0));
		 
		  }
		  
		  if(right_swipe_count == 2 && left_swipe_count == 0){
			  Debug.Log("Left=0, Right=2, Right Swipe");
			  Debug.Log("New dehli will be prominent");
			  newDehliButton.enabled = (true);
		newLahoreScale = new Vector3(8.350061F, 8.350061F, 0);
		iTween.ScaleTo(Lahore.gameObject,newLahoreScale,2);
		newDehliScale = new Vector3(15.03466F, 15.03466F, 0);
		iTween.ScaleTo(New_Dehli.gameObject,newDehliScale,2);
		Lahore.transform.Translate(new Vector3(53,0,0));
			New_Dehli.transform.Translate(new Vector3(53,0,0));
			Agra.transform.Translate(new Vector3(53,0,0));
		  }
		
			Debug.Log("Right Swipe Count : " + right_swipe_count);
			Debug.Log("Left Swipe Count : " + left_swipe_count);
			}
        }
      }
    
	
  }
  void SettingParentChild(string swipe) {
  }

}
