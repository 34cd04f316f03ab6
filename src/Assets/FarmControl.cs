/*
 * Runs a farm that earns gold while GUIControl.currentState is 1 and its BarricadeControl health
 * is above zero. Once GoldDelay seconds have passed, a gold icon grows into view. A left click
 * inside the icon's frame adds GoldProduction through MoneyControl, hides the icon, replays the
 * floating gold label and restarts the timer. Health is polled every half second, and once it
 * reaches zero production stops. Start randomizes the farm's rotation and sets the global gold
 * multiplier.
 */
using UnityEngine;

[System.Serializable]
public class FarmControl : MonoBehaviour {

	/// <summary>
	/// Copied into GUIControl.GoldMultiplier in Start.
	/// </summary>
	public float ReduceMonsterGoldTo = 0.5f;

	public GameObject PerfectFarm;
	public GameObject DamagedFarm;
	public GameObject DestroyedFarm;
	public GameObject GoldIcon;
	public GameObject GoldParticles;
	public Transform GoldCircleFrame;
	public int GoldProduction;
	public float GoldDelay;
	private float _goldTimer;

	private Vector2 _proportions;
	/// <summary>
	/// Target scale for the icon; CheckScreenZoom sets it to the orthographic size divided by 8, so
	/// a size of 8 gives 1.
	/// </summary>
	private float _goldIconSize = 1;
	private float _sizeTimer;
	private bool _firstTimeUse = true;

	private bool _isAlive = true;
	private float _healthCheckTimer;

	/// <summary>
	/// Uses one random yaw for all three farm models so they line up when one replaces another. The
	/// parent is tilted to 315 degrees on x and moved 4 units toward negative z.
	/// </summary>
	public virtual void TurnToRandom()
	{
		int rndValue = Random.Range(0,360);
		
		PerfectFarm.transform.eulerAngles = new Vector3(0,rndValue,0);
		if ( DamagedFarm != null) DamagedFarm.transform.eulerAngles = new Vector3(0,rndValue,0);
		if ( DestroyedFarm != null) DestroyedFarm.transform.eulerAngles = new Vector3(0,rndValue,0);

		PerfectFarm.transform.parent.eulerAngles = new Vector3(315, 0, 0);
		float tmpZ = PerfectFarm.transform.parent.transform.position.z - 4;
		Vector3 newPos = PerfectFarm.transform.parent.transform.position;
		newPos.z = tmpZ;
		PerfectFarm.transform.parent.transform.position = newPos;
	}

	/// <summary>
	/// Grows the icon 5 units per second until it reaches the target. If larger, it shrinks 1 unit
	/// per second, clamped at the target. Example: from 0.1 with target 1 at 0.02 s per frame, it
	/// gains 0.1 per frame and arrives in about 9 frames.
	/// </summary>
	public virtual void AnimateGoldIcon()
	{
		if ( !GoldIcon.activeInHierarchy ) GoldIcon.SetActive(true);

		Vector3 currentScale = new Vector3();
		float moveValue;
		Vector3 newScale;
		if ( GoldIcon.transform.localScale.x < _goldIconSize)
		{
			currentScale = GoldIcon.transform.localScale;
			moveValue = Time.deltaTime * 5;
			newScale = new Vector3(currentScale.x + moveValue, currentScale.y + moveValue, currentScale.z + moveValue);
			GoldIcon.transform.localScale = newScale;
		}
		else if ( GoldIcon.transform.localScale.x > _goldIconSize)
		{
			currentScale = GoldIcon.transform.localScale;
			moveValue = Time.deltaTime;
			newScale = new Vector3(currentScale.x - moveValue, currentScale.y - moveValue, currentScale.z - moveValue);
			if ( newScale.x < _goldIconSize ) newScale = new Vector3(_goldIconSize, _goldIconSize, _goldIconSize);
			GoldIcon.transform.localScale = newScale;
		}
	}

	/// <summary>
	/// Measures screen pixels per world unit on each axis by projecting the origin and (1,1,0). It
	/// runs on each click, so zoom changes are taken into account.
	/// </summary>
	public virtual void SetProportions()
	{
		Vector3 x1 = Camera.main.WorldToScreenPoint(new Vector3(0,0,0));
		Vector3 x2 = Camera.main.WorldToScreenPoint(new Vector3(1,1,0));
		_proportions = new Vector2( x2.x - x1.x, x2.y-x1.y);
	}

	/// <summary>
	/// Hit rectangle centred on the icon's screen position, with half-extents of frame scale / 2
	/// times pixels per unit. Example: 40 pixels per unit and frame scale 2 give 40 pixels each
	/// side. Edges are excluded by the strict comparisons.
	/// </summary>
	public virtual bool CheckMouseArea()
	{
		Vector3 the_pos = Camera.main.WorldToScreenPoint(GoldIcon.transform.position);

		Vector2 area = new Vector2(_proportions.x * (GoldCircleFrame.localScale.x / 2), _proportions.y * (GoldCircleFrame.localScale.y / 2));
		Vector2 clickPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

		bool bool_dir_x = false;
		bool bool_dir_y = false;

		if ( ( clickPos.x < the_pos.x + area.x ) &&
			 ( clickPos.x > the_pos.x - area.x ) ) bool_dir_x = true;

		if ( ( clickPos.y < the_pos.y + area.y ) &&
			 ( clickPos.y > the_pos.y - area.y ) ) bool_dir_y = true;

		return ( bool_dir_x && bool_dir_y );
	}

	/// <summary>
	/// Pays out, then resets the icon to 0.1 and hides it. After the first payout, the particles
	/// are moved back by their GenericAnimations MoveRelativeTo offset before being reactivated.
	/// Clearing the timer makes the icon return only after another GoldDelay.
	/// </summary>
	public virtual void GetGold()
	{
		MoneyControl.addMoney(GoldProduction);

		GoldIcon.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		if ( GoldIcon.activeInHierarchy) GoldIcon.SetActive(false);

		GoldParticles.GetComponent<DestroyAfterTime>().RestartTime();
		if ( ! _firstTimeUse )
		{
			Vector3 direction = GoldParticles.GetComponent<GenericAnimations>().MoveRelativeTo;
		
			GoldParticles.transform.localPosition = GoldParticles.transform.localPosition - direction;
		}
		else _firstTimeUse = false;

		if ( ! GoldParticles.activeInHierarchy) GoldParticles.SetActive(true); 

		_goldTimer = 0;
	}

	public virtual void CheckScreenZoom()
	{
		float currentOrthSize = Camera.main.orthographicSize;
		_goldIconSize = currentOrthSize / 8;
	}

	/// <summary>
	/// Health is truncated to int, so 0.7 counts as zero; nothing here sets the farm alive again.
	/// </summary>
	public virtual void CheckHealth()
	{
		_healthCheckTimer += Time.deltaTime;
		if ( _healthCheckTimer > 0.5f)
		{
			_healthCheckTimer = 0;
			int hp = (int)GetComponent<BarricadeControl>().GetHealth();
			if ( hp <= 0 )
			{
				_isAlive = false;
				if ( GoldIcon.activeInHierarchy) GoldIcon.SetActive(false);
			}
		}
	}

	/// <summary>
	/// The icon and particle setup runs only when GoldIcon is assigned; the particle text shows the
	/// payout amount.
	/// </summary>
	public virtual void Start () 
	{
		if ( GoldIcon != null)
		{
			GoldIcon.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
			if ( GoldIcon.activeInHierarchy) GoldIcon.SetActive(false);
	
			GoldParticles.GetComponentInChildren<TextMesh>().text = GoldProduction.ToString();
			if ( GoldParticles.activeInHierarchy) GoldParticles.SetActive(false);
		}

		TurnToRandom();

		GUIControl.GoldMultiplier = ReduceMonsterGoldTo;
	}

	public virtual void Update () 
	{
		// Health is checked before the alive gate, and clicks only count once the delay has
		// passed.
		if ( GUIControl.currentState != 1) return;
		CheckHealth();
		if ( ! _isAlive ) return;
		_goldTimer += Time.deltaTime;
		if ( _goldTimer > GoldDelay)
		{
			AnimateGoldIcon();
			if ( Input.GetMouseButtonDown(0) ) {
				SetProportions();
				if ( CheckMouseArea()) GetGold();
			}
		}
	}

	public virtual void Main () {}
}
