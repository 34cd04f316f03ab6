/*
 * Places a level-select button and a King's Favor counter relative to the camera's visible area on
 * start, then checks each frame for a click on that button, which swaps in its pressed version and
 * loads the LoadingScreen scene. The number shown lags behind GUIControl.CurrentKingsFavor. Every
 * half second Update compares the two, and once they differ BalanceNumbers moves the shown value
 * toward the real one each frame until they match.
 */
using UnityEngine;

public class MainStoreButtons : MonoBehaviour {
	
	public GameObject ButtonForLevelSelect;
	public GameObject ButtonForLevelSelectDown;
	public GameObject KingsFavorContainer;
	public GameObject KingsFavorText;
	/// <summary>
	/// Value currently shown in the text. It can trail the real favor while it is counting toward
	/// it.
	/// </summary>
	int _oldValue = 0;
	float _timer = 0;
	/// <summary>
	/// Set by the half-second check and cleared only by BalanceNumbers once the gap is zero, so
	/// counting runs every frame in between.
	/// </summary>
	bool _isDifferent=false;
	public virtual void UpdateText (int newValue) {
		((TextMesh) KingsFavorText.GetComponent(typeof(TextMesh))).text = newValue.ToString();
	}
	
	public virtual void BalanceNumbers () {
		int change = GUIControl.CurrentKingsFavor - _oldValue;
		// The step is 30% of the gap, truncated toward zero, with a size of at least 1. For
		// example, a gap of 10 gives 3, a gap of 2 gives 1, and a gap of -5 gives -1. The step
		// never exceeds the gap, so the value never overshoots.
		int closeToRealNumber = (int)(change*0.3f);
		if (change > 0) {
			if (closeToRealNumber < 1) closeToRealNumber = 1;
		} else if (change < 0) {
			if (closeToRealNumber > -1) closeToRealNumber = -1;
		}
		if (change != 0) {
			_oldValue += closeToRealNumber;
			UpdateText(_oldValue);
		} else _isDifferent = false;
	}
	
	public virtual void SetStartValues () {
		int screenX, screenY;
 
		//Screen Dimensions
		screenX = Screen.width;
		screenY = Screen.height;
 
		//Get points of two opposite corners of the screen
		Vector3 topRightScreenPoint = Camera.main.ScreenToWorldPoint(new Vector3(screenX, screenY, 0));
		Vector3 bottomLeftScreenPoint = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0));
		 
		//Dimensions of the camera View.
		float screenWidth = topRightScreenPoint.x - bottomLeftScreenPoint.x;
		float screenHeight = topRightScreenPoint.y - bottomLeftScreenPoint.y;
		
		//now scaling..
		float newX = (screenWidth*0.92f)-screenWidth/2;
		Vector3 buttonPosition = ButtonForLevelSelect.transform.position;
		buttonPosition.x = newX;
		ButtonForLevelSelect.transform.position = buttonPosition;
		float newY = (screenHeight*0.1f)-screenHeight/2;
		buttonPosition = ButtonForLevelSelect.transform.position;
		buttonPosition.y = newY;
		ButtonForLevelSelect.transform.position = buttonPosition;
		int buttonZ = -8;
		buttonPosition = ButtonForLevelSelect.transform.position;
		buttonPosition.z = buttonZ;
		ButtonForLevelSelect.transform.position = buttonPosition;
		//and down version of the button gets the same position
		ButtonForLevelSelectDown.transform.position = ButtonForLevelSelect.transform.position;
		// The pressed copy shares the position but stays hidden until LoadLevelSelect shows it.
		if (ButtonForLevelSelectDown.activeInHierarchy) ButtonForLevelSelectDown.SetActive(false);
		
		//Kings Favor...
		int storeX = 0;
		Vector3 storePosition = KingsFavorContainer.transform.position;
		storePosition.x = storeX;
		KingsFavorContainer.transform.position = storePosition;
		float storeY = (screenHeight*0.08f)-screenHeight/2;
		storePosition = KingsFavorContainer.transform.position;
		storePosition.y = storeY;
		KingsFavorContainer.transform.position = storePosition;
		int storeZ = -8;
		storePosition = KingsFavorContainer.transform.position;
		storePosition.z = storeZ;
		KingsFavorContainer.transform.position = storePosition;
		
		//Kings Favor text
		KingsFavorText.transform.position = KingsFavorContainer.transform.position;
		// The text is shifted 0.1 in z and y from the container's position.
		float favorZ = KingsFavorText.transform.position.z-0.1f;
		Vector3 favorPosition = KingsFavorText.transform.position;
		favorPosition.z = favorZ;
		KingsFavorText.transform.position = favorPosition;
		float favorY = KingsFavorText.transform.position.y+0.1f;
		favorPosition = KingsFavorText.transform.position;
		favorPosition.y = favorY;
		KingsFavorText.transform.position = favorPosition;
		
		_oldValue = GUIControl.CurrentKingsFavor;
		UpdateText(_oldValue);
	}
	
	public virtual void ManageClicks () {
		if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit = new RaycastHit();
 
            // Rays reach at most 20 units, and only the unpressed button's collider triggers
            // loading.
            if (Physics.Raycast(ray.origin, ray.direction, out hit, 20))
            {
               if (hit.collider.gameObject==ButtonForLevelSelect) LoadLevelSelect();
            }
        }
	}
	
	public virtual void  LoadLevelSelect () {
		if (ButtonForLevelSelect.activeInHierarchy) ButtonForLevelSelect.SetActive(false);
		if (!ButtonForLevelSelectDown.activeInHierarchy) ButtonForLevelSelectDown.SetActive(true);
		// The target scene is stored in a shared static field before the LoadingScreen scene is
		// loaded.
		GUIControl.sceneToLoad = "LevelSelect";
		Application.LoadLevel("LoadingScreen");
	}
	
	// Use this for initialization
	public virtual void  Start () {
		SetStartValues();
	}
	
	// Update is called once per frame
	public virtual void Update () {
		ManageClicks();
		//only checks every 0.5 sec
		_timer += Time.deltaTime;
		if (_timer > 0.5f) {
			_timer = 0;
			if (GUIControl.CurrentKingsFavor!=_oldValue) _isDifferent = true;
		}
		if (_isDifferent) BalanceNumbers();
	}
}
