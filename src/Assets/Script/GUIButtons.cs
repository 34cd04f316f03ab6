using UnityEngine;

[System.Serializable]
public class GUIButtons : MonoBehaviour
{
	#region Fields
	private float windowWidth;
	private float windowHeight;
	public Transform HealthObject;
	public GameObject HearthIcon;
	public Transform MoneyObject;
	public Transform PauseButton;
	public Transform HealthPoints;
	public Transform MoneyPoints;
	public GameObject StartWarSound;
	public GameObject MainSound;
	public GameObject BossMainSound;
	public Transform EnterButtonOn;
	public Transform EnterButtonOff;
	public Transform RestartButtonOn;
	public Transform RestartButtonOff;
	public Transform MenuButtonOn;
	public Transform MenuButtonOff;
	private bool _isStartSound = true;
	private bool _justPaused = false;
	private Vector3 _pausePosition;
	private Vector4 pauseButtonArea;
	private bool _isSmaller;
	private Transform _pauseButton;
	private Vector4 healthGUIArea;
	private Vector4 goldGUIArea;
	private Vector4 _enterButtonArea;
	private Vector4 _restartButtonArea;
	private Vector4 _menuButtonArea;
	private int mouseState;
	private float tapStart;
	private GameObject mousePosition;
	private Vector3 startLocation;
	private bool isDragging;
	public MoneyControl moneyControl;
	public GUIControl guiControl;

	private int totalMoney;
	private int currentMoney;
	private Vector2 _moneyProportion = new Vector2(0, 0);
	
	private int totalHealth;
	private int currentHealth;
	private Vector2 _healthProportion = new Vector2(0, 0);
	private castleControl castleHealth;
	private float _gameStartedTimer;
	#endregion
	
	public virtual int GetMaxHealth() {
		return totalHealth;
	}
	public virtual int GetCurrentHealth() {
		return currentHealth;
	}
	public virtual Vector4 getButtonPosition(Transform objectShape) {
		Vector3 middle = Camera.main.WorldToScreenPoint(objectShape.position);
		Vector3 zero = Camera.main.WorldToScreenPoint(new Vector3(0, 0, 0));
		Vector3 one = Camera.main.WorldToScreenPoint(new Vector3(1, 1, 0));
		Vector3 pauseSize = objectShape.renderer.bounds.size;
		float widthGUI = one.x - zero.x;
		float heightGUI = one.y - zero.y;
		float miniWidth = (pauseSize.x * widthGUI) / 2;
		float miniHeight = (pauseSize.y * heightGUI) / 2;
		return new Vector4(middle.x - miniWidth, middle.y + miniHeight, middle.x + miniWidth, middle.y - miniHeight);
	}
	public virtual void PauseFunctions() {
		if (Time.timeScale == 0) {
			if (_justPaused) {
				if (!EnterButtonOff.gameObject.activeInHierarchy) {
					EnterButtonOff.gameObject.SetActive(true);
				}
				if (EnterButtonOn.gameObject.activeInHierarchy) {
					EnterButtonOn.gameObject.SetActive(false);
				}
				
				if (!RestartButtonOff.gameObject.activeInHierarchy) {
					RestartButtonOff.gameObject.SetActive(true);
				}
				if (RestartButtonOn.gameObject.activeInHierarchy) {
					RestartButtonOn.gameObject.SetActive(false);
				}
				
				if (!MenuButtonOff.gameObject.activeInHierarchy) {
					MenuButtonOff.gameObject.SetActive(true);
				}
				if (MenuButtonOn.gameObject.activeInHierarchy) {
					MenuButtonOn.gameObject.SetActive(false);
				}
				
				if (_pauseButton.gameObject.activeInHierarchy) {
					_pauseButton.gameObject.SetActive(false);
				}
				_justPaused = false;
			}
		} else {
			if (_justPaused) {
				if (EnterButtonOff.gameObject.activeInHierarchy) {
					EnterButtonOff.gameObject.SetActive(false);
				}
				if (EnterButtonOn.gameObject.activeInHierarchy) {
					EnterButtonOn.gameObject.SetActive(false);
				}
				
				if (RestartButtonOff.gameObject.activeInHierarchy) {
					RestartButtonOff.gameObject.SetActive(false);
				}
				if (RestartButtonOn.gameObject.activeInHierarchy) {
					RestartButtonOn.gameObject.SetActive(false);
				}
				
				if (MenuButtonOff.gameObject.activeInHierarchy) {
					MenuButtonOff.gameObject.SetActive(false);
				}
				if (MenuButtonOn.gameObject.activeInHierarchy) {
					MenuButtonOn.gameObject.SetActive(false);
				}
				
				if (!_pauseButton.gameObject.activeInHierarchy) {
					_pauseButton.gameObject.SetActive(true);
				}
				_justPaused = false;
			}
		}
	}
	public virtual void HideAllButtons() {
		if (EnterButtonOff.gameObject.activeInHierarchy) {
			EnterButtonOff.gameObject.SetActive(false);
		}
		if (EnterButtonOn.gameObject.activeInHierarchy) {
			EnterButtonOn.gameObject.SetActive(false);
		}
		
		if (RestartButtonOff.gameObject.activeInHierarchy) {
			RestartButtonOff.gameObject.SetActive(false);
		}
		if (RestartButtonOn.gameObject.activeInHierarchy) {
			RestartButtonOn.gameObject.SetActive(false);
		}
		
		if (MenuButtonOff.gameObject.activeInHierarchy) {
			MenuButtonOff.gameObject.SetActive(false);
		}
		if (MenuButtonOn.gameObject.activeInHierarchy) {
			MenuButtonOn.gameObject.SetActive(false);
		}
		
		
		float middleX = _pausePosition.x - 1;
		EnterButtonOff.position = new Vector3(middleX, EnterButtonOff.position.y, EnterButtonOff.position.z);
		EnterButtonOff.position = new Vector3(EnterButtonOff.position.x, _pausePosition.y - 1, _pausePosition.z);
		EnterButtonOn.position = EnterButtonOff.position;
		EnterButtonOn.position = new Vector3(EnterButtonOn.position.x, EnterButtonOn.position.y, _pausePosition.z - 0.2f);
		RestartButtonOff.position = EnterButtonOff.position;
		RestartButtonOff.position = new Vector3(RestartButtonOff.position.x, EnterButtonOff.position.y - 3f, RestartButtonOff.position.z);
		RestartButtonOn.position = RestartButtonOff.position;
		RestartButtonOn.position = new Vector3(RestartButtonOn.position.x, RestartButtonOn.position.y, RestartButtonOff.position.z - 0.2f);
		MenuButtonOff.position = RestartButtonOff.position;
		MenuButtonOff.position = new Vector3(MenuButtonOff.position.x, RestartButtonOff.position.y - 3f, MenuButtonOff.position.z);
		MenuButtonOn.position = MenuButtonOff.position;
		MenuButtonOn.position = new Vector3(MenuButtonOn.position.x, MenuButtonOn.position.y, MenuButtonOff.position.z - 0.2f);
		_restartButtonArea = getButtonPosition(RestartButtonOff);
		_menuButtonArea = getButtonPosition(MenuButtonOff);
	}
	public virtual int MouseInButton() {
		int buttonClicked = 0;
		Camera cam = transform.camera;
		Ray ray = cam.ScreenPointToRay(Input.mousePosition);
		RaycastHit hitInfo = new RaycastHit();		
		if (Physics.Raycast(ray.origin, ray.direction, out hitInfo, 20)) {   
			if (hitInfo.collider.gameObject == PauseButton.gameObject || hitInfo.collider.gameObject == EnterButtonOff.gameObject || hitInfo.collider.gameObject == EnterButtonOn.gameObject) {
				buttonClicked = 1;
			}
			else if (hitInfo.collider.gameObject == RestartButtonOff.gameObject || hitInfo.collider.gameObject == RestartButtonOn.gameObject) {
				buttonClicked = 2;
			}
			else if (hitInfo.collider.gameObject == MenuButtonOff.gameObject || hitInfo.collider.gameObject == MenuButtonOn.gameObject) {
				buttonClicked = 3;
			}
		}
		return buttonClicked;
	}	
	public virtual void checkMouseLocation() {
		int buttonPressed = MouseInButton();
		if (buttonPressed == 1) { // If the player tap the enter or pause button it will work
			if (mouseState == 2) { // If the Game was Paused before it will let the player use it
				mouseState = 0;
				Time.timeScale = 1;
				if (_isStartSound) {
					StartWarSound.audio.Play();
				} else if (GUIControl.levelToLoad == 10 || GUIControl.levelToLoad == 20 ||
				           GUIControl.levelToLoad == 30 || GUIControl.levelToLoad == 40 || GUIControl.levelToLoad == 50 || GUIControl.levelToLoad == 51) {
					BossMainSound.audio.Play();
				} else {
					MainSound.audio.Play();
				}
				_justPaused = true;
			} else {
				mouseState = 2;
				Time.timeScale = 0;
				if (StartWarSound.audio.isPlaying) {
					_isStartSound = true;
					StartWarSound.audio.Pause();
				} else {
					_isStartSound = false;
				}
				if (!_isStartSound) {
					if (GUIControl.levelToLoad == 10 || GUIControl.levelToLoad == 20 || 
					    GUIControl.levelToLoad == 30 || GUIControl.levelToLoad == 40 || GUIControl.levelToLoad == 50 || GUIControl.levelToLoad == 51) { // BOSS
						BossMainSound.audio.Pause();
					} else {
						MainSound.audio.Pause();
					}
				}
				_justPaused = true;
			}
		}
			// If the player restart the game use 2
		else if (buttonPressed == 2) {
			if (Time.timeScale == 0) {
				Time.timeScale = 1;
				RestartButtonOff.gameObject.SetActive(false); // Now to make sure that the button is not shown
				RestartButtonOn.gameObject.SetActive(true);
				Application.LoadLevel("LoadingScreen"); 
			}
		}
		else if (buttonPressed == 3) { // If the player tap into the stages menu it will restart all
			if (Time.timeScale == 0) {
				Time.timeScale = 1;
				GUIControl.sceneToLoad = "LevelSelect";
				MenuButtonOff.gameObject.SetActive(false);
				MenuButtonOn.gameObject.SetActive(true);
				Application.LoadLevel("LoadingScreen");
			}
		}
	}
	public virtual bool mouseInArea(Vector4 theArea) {
		bool xAreaIsRight = false;
		bool yAreaIsRight = false;
		if (Input.mousePosition.x >= theArea.x) {
			if (Input.mousePosition.x <= theArea.z) {
				xAreaIsRight = true;
			}
		}
		if (Input.mousePosition.y <= theArea.y) {
			if (Input.mousePosition.y >= theArea.w) {
				yAreaIsRight = true;
			}
		}
		return (xAreaIsRight && yAreaIsRight);
	}
	public virtual string turnToStringNumbers(int amount, int digits) {
		string newTitle = null;
		newTitle = amount + string.Empty; // Transfer the number into a string 
		int textLength = newTitle.Length; // Checks how many digits the text title is
		if (textLength < digits) { // If the text is smaller than the amount of digits, it will make a empty string
			newTitle = string.Empty; // Erase all the char inside the char so we can build it from scratch
			for (int i = 0; i < (digits - textLength); i++) { // Adds the place holder 0 so we can make sure the number fits the frame
				newTitle += "0";
			}
			newTitle += (amount + string.Empty); // Adds the amount back to it
		}
		return newTitle;
	}
	public virtual void SetStartMoney(int amount) {
		MoneyControl.setMoney(amount);
	}
	public virtual void updateInputNumbers() {
		totalMoney = MoneyControl.getMoney(); // First it will grab the current money value if it has changed and the current health values
		totalHealth = (int)castleHealth.currentHP;
		int increment = 0;
		if (totalMoney > currentMoney) {
			if (totalMoney - currentMoney > 10) {
				increment = (int)((totalMoney - currentMoney) * 0.1f);
				currentMoney += 1 * increment;
			} else {
				currentMoney += 1;
			}
		} else if (totalMoney < currentMoney) {
			if (currentMoney - totalMoney > 10) {
				increment = (int)((currentMoney - totalMoney) * 0.1f);
				currentMoney -= 1 * increment;
			} else {
				currentMoney -= 1;
			}			
		} if (totalHealth > currentHealth) {
			if (totalHealth - currentHealth > 10) {
				increment = (int)((totalHealth - currentHealth) * 0.1f);
				currentHealth += 1 * increment;
			} else {
				currentHealth += 1;
			}
		} else if (totalHealth < currentHealth) {
			if (currentHealth - totalHealth > 10) {
				increment = (int)((currentHealth - totalHealth) * 0.1f);
				currentHealth -= 1 * increment;
			} else {
				currentHealth -= 1;
			}
		}
	}
	public virtual Vector4 getShapeArea(Transform objectShape) {
		Vector3 middle = Camera.main.WorldToScreenPoint(objectShape.position);
		Vector3 zero = Camera.main.WorldToScreenPoint(new Vector3(0, 0, 0));
		Vector3 one = Camera.main.WorldToScreenPoint(new Vector3(1, 1, 0));
		Vector3 pauseSize = objectShape.renderer.bounds.size;
		float widthGUI = one.x - zero.x;
		float heightGUI = one.y - zero.y;
		float miniWidth = (pauseSize.x * widthGUI) / 2;
		float miniHeight = (pauseSize.y * heightGUI) / 2;
		return new Vector4(middle.x - miniWidth, middle.y + miniHeight, middle.x + miniWidth, middle.y - miniHeight);
	}
	public virtual void moveItemsToScreenPosition() {
		Vector3 start = this.camera.ViewportToWorldPoint(new Vector3(0, 0, 0));
		Vector3 end = this.camera.ViewportToWorldPoint(new Vector3(1, 1, 0));
		float sizeToPutBetween = 0.5f; // Variables that will define the size of the gap between the Health and Money
		float screenSizeInX = end.x - start.x;
		float screenSizeInY = end.y - start.y;
		Vector3 healthSize = this.HealthObject.renderer.bounds.size;
		Vector3 moneySize = this.MoneyObject.renderer.bounds.size;
		Vector3 pauseSize = this.PauseButton.renderer.bounds.size;
		_healthProportion.x = healthSize.x / screenSizeInX;
		_healthProportion.y = healthSize.y / screenSizeInY;
		_moneyProportion.x = moneySize.x / screenSizeInX;
		_moneyProportion.y = moneySize.y / screenSizeInY;		
		float newPosition = 0 - (screenSizeInX / 2 - healthSize.x / 2) + 0.5f; // To move to the left
		HealthObject.position = new Vector3(newPosition, HealthObject.position.y, HealthObject.position.z); // Now we need to move the Healthobjects
		newPosition = 0 + (screenSizeInY / 2 - healthSize.y / 2); // To move up
		HealthObject.position = new Vector3(HealthObject.position.x, newPosition, HealthObject.position.z);
		HealthObject.position = new Vector3(HealthObject.position.x, HealthObject.position.y - 0.4f, HealthObject.position.z); // Now to put it a little lower
		newPosition = 0 - (screenSizeInX / 2 - (healthSize.x + sizeToPutBetween + moneySize.x / 2)) + 0.5f; // Now we need to move the Money // To move to the left
		MoneyObject.position = new Vector3(newPosition, MoneyObject.position.y, MoneyObject.position.z);
		newPosition = 0 + (screenSizeInY / 2 - moneySize.y / 2); // To move up
		MoneyObject.position = new Vector3(MoneyObject.position.x, newPosition, MoneyObject.position.z);
		MoneyObject.position = new Vector3(MoneyObject.position.x, MoneyObject.position.y - 0.4f, MoneyObject.position.z); // Now to put it a little lower
		newPosition = 0 + (screenSizeInX / 2 - pauseSize.x / 2); // Now we need to move the PauseButton // To move to the right
		PauseButton.position = new Vector3(newPosition, PauseButton.position.y, PauseButton.position.z);
		PauseButton.position = new Vector3(PauseButton.position.x - 0.4f, PauseButton.position.y, PauseButton.position.z); // Now to put a little more to the left
		newPosition = 0 + (screenSizeInY / 2 - pauseSize.y / 2); // To move up
		PauseButton.position = new Vector3(PauseButton.position.x, newPosition, PauseButton.position.z);
		PauseButton.position = new Vector3(PauseButton.position.x, PauseButton.position.y - 0.4f, PauseButton.position.z); // Now to put it a little lower
		newPosition = HealthObject.position.y; // Now we need to move the Health Points
		HealthPoints.position = new Vector3(HealthPoints.position.x, newPosition, HealthPoints.position.z);
		if (_isSmaller) {
			newPosition = HealthObject.position.x + 1.3f;
			HealthPoints.position = new Vector3(newPosition, HealthPoints.position.y, HealthPoints.position.z);
			((TextMesh)HealthPoints.GetComponent((typeof(TextMesh)))).fontSize = 75;
		}
		else {
			newPosition = HealthObject.position.x + 2.2f;
			HealthPoints.position = new Vector3(newPosition, HealthPoints.position.y, HealthPoints.position.z);
			((TextMesh)HealthPoints.GetComponent((typeof(TextMesh)))).fontSize = 140;
		}		
		newPosition = MoneyObject.position.y; // Now we need to move the Money Points
		MoneyPoints.position = new Vector3(MoneyPoints.position.x, newPosition, MoneyPoints.position.z);
		if (_isSmaller) {
			newPosition = MoneyObject.position.x + 1.3f;
			MoneyPoints.position = new Vector3(newPosition, MoneyPoints.position.y, MoneyPoints.position.z);
			((TextMesh)MoneyPoints.GetComponent((typeof(TextMesh)))).fontSize = 75;
		}
		else {
			newPosition = MoneyObject.position.x + 2.2f;
			MoneyPoints.position = new Vector3(newPosition, MoneyPoints.position.y, MoneyPoints.position.z);
			((TextMesh)MoneyPoints.GetComponent((typeof(TextMesh)))).fontSize = 140;
		}
	}
	public virtual void resizeUI() {
		if (Screen.width * 0.7f < Screen.height) {
			HealthObject.localScale = HealthObject.localScale * 0.6f;
			MoneyObject.localScale = MoneyObject.localScale * 0.6f;
			PauseButton.localScale = PauseButton.localScale * 0.6f;
			_isSmaller = true;
		}
	}
	public virtual void Start() { // Function that start the game
		resizeUI(); // Decide if the phone fits the UI or fixes the user
		moveItemsToScreenPosition();// Makes sure the Items are in the right place
		_pausePosition = PauseButton.transform.position;
		_pauseButton = PauseButton;
		foreach (Transform obj in transform) {
			if (obj.name == "GUI_Castle_Life_mesh") {
				healthGUIArea = getButtonPosition(obj);
			}
			else if (obj.name == "GUI_Gold_Coins_asset"){
				goldGUIArea = getButtonPosition(obj);
			}
		}
		windowWidth = Screen.width;
		windowHeight = Screen.height;
		EnterButtonOn.transform.localScale *= .7f; // Make sure that the Buttons are the best size
		EnterButtonOff.transform.localScale *= .7f;
		RestartButtonOn.transform.localScale *= .7f;
		RestartButtonOff.transform.localScale *= .7f;
		MenuButtonOn.transform.localScale *= .7f;
		MenuButtonOff.transform.localScale *= .7f;
		mousePosition = GameObject.FindWithTag("GameController"); // I should grab the Character to check the Money
		castleHealth = ((castleControl)GameObject.FindWithTag("castle").GetComponent((typeof(castleControl)))); // I should grab the Castle to check the health
		currentMoney = MoneyControl.getMoney();
		totalMoney = currentMoney;
		currentHealth = (int)((healthControl)GameObject.FindWithTag("castle").GetComponent((typeof(healthControl)))).healthPoints; // Grabs the healt of the castle
		totalHealth = currentHealth;
		HideAllButtons(); // Now to deal with the Start game
	}
	public virtual void Update() {
		if (GUIControl.currentState == 1) {
			_gameStartedTimer += Time.deltaTime;
			if (_gameStartedTimer >= 2.0f) {
				if (Input.GetButtonDown("Fire1")) { // Checks if the game was paused
					checkMouseLocation();
					tapStart = Time.time;
				}
				PauseFunctions();
			} 
		}
	}
	public virtual void LateUpdate() { // Makes sure that its the bottom of the pipeline and put the change number
		updateInputNumbers(); // This functions makes sure that the Health and the Money values are updating 
		ManageNumbers(); // This functions manage the math for how long the numbers are in the screen it make sure that they are the right size
	}
	public virtual void ManageNumbers() { // This functions manage the math for how long the numbers are in the screen it make sure that they are the right size
		int digitsMoney;
		if (currentMoney < 10) {
			digitsMoney = 1;
		}
		else if (currentMoney < 100) {
			digitsMoney = 2;
		}
		else if (currentMoney < 1000) {
			digitsMoney = 3;
		}
		else if (currentMoney < 10000) {
			digitsMoney = 4;
		}
		else {
			digitsMoney = 5;
		}
		int digitsHealth;
		if (currentHealth < 0) { // Now to do the same thing but for the Castle Health
			digitsHealth = 1;
			currentHealth = 0;
		}
		else if (currentHealth < 10) {
			digitsHealth = 1;
		}
		else if (currentHealth < 100) {
			digitsHealth = 2;
		}
		else if (currentHealth < 1000) {
			digitsHealth = 3;
		}
		else {
			digitsHealth = 4;
		}
		string titleMoney = turnToStringNumbers(currentMoney, digitsMoney); // Now to change the Health and Money value so they can fit the screen
		string titleHealth = turnToStringNumbers(currentHealth, digitsHealth);
		((TextMesh)MoneyPoints.GetComponent((typeof(TextMesh)))).text = titleMoney;
		((TextMesh)HealthPoints.GetComponent((typeof(TextMesh)))).text = titleHealth;
	}
}
