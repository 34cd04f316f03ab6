/*
 * Controls one summoned creature whose place is a quadrant point from LevelQuadrants, labelled by
 * an orientation string (N to NW) and a position number. Update runs a per-frame state machine: a
 * short load phase, a caged state, a spawn-in effect, death with a fade-away and respawn, and a
 * live state that handles clicks, walks toward a waypoint and attacks monsters while standing.
 * Facing is shown by enabling one of three directional meshes and pointing its animationControl at
 * an 8-frame atlas block. Every half second ObjectsInLevel is updated with the quadrant the summon
 * occupies.
 */
using System;
using UnityEngine;

[Serializable]
public class SummonMonster : MonoBehaviour
{
	/// <summary>
	/// Damage passed to each monster hit on an attack tick, converted to float for the monster's
	/// SetDamage or setDamage.
	/// </summary>
	public int Attack;
	/// <summary>
	/// Seconds between attack ticks in AttackNearbyMonsters; a tick fires once _currentTime exceeds
	/// this value.
	/// </summary>
	public float AttackDelay;
	/// <summary>
	/// Cap on the monster list entries checked per tick; 0 means no cap, and 1 also makes the
	/// summon turn toward the monster it hit.
	/// </summary>
	public int MaxMonstersToAttack;
	/// <summary>
	/// A monster is hit only when its distance from the summon is strictly below this value.
	/// </summary>
	public float AttackDistance;
	public float SpecialAttackDelay;
	/// <summary>
	/// World units per second, passed to Vector3.MoveTowards.
	/// </summary>
	public float Speed;
	/// <summary>
	/// Activated on the first frame of the spawn effect and deactivated by MakeSpawnEffect after 4
	/// seconds.
	/// </summary>
	public GameObject SpawnEffect;
	/// <summary>
	/// Activated when the dying appear mesh turns opaque; deactivated at the end of AnimateDeadAway
	/// or by the setup methods.
	/// </summary>
	public GameObject DieEffect;
	/// <summary>
	/// Selection ring grown and settled by PlaySelectionAnimation and hidden by
	/// DeactivateIfNotSelected.
	/// </summary>
	public GameObject SpawnSelection;
	/// <summary>
	/// Seconds after death before SetStartValues respawns the summon; Update tests it only outside
	/// the 3 to 6 second window used by AnimateDeadAway.
	/// </summary>
	public float RespawnTime;
	/// <summary>
	/// Extra sprite used for the grow-in when spawning and for the fade and shrink when dying away.
	/// </summary>
	public Transform SummonAppearMesh;
	/// <summary>
	/// The facing methods show mesh 3 for orientation N or mostly +y directions, mesh 1 for S, SE,
	/// SW or mostly -y directions, and mesh 2 for the rest; SummonMesh1's scale also sizes the
	/// click box.
	/// </summary>
	public Transform SummonMesh1;
	public Transform SummonMesh2;
	public Transform SummonMesh3;
	/// <summary>
	/// Disabled on death in SetDamage and enabled again by the start, cage and respawn setups.
	/// </summary>
	public GameObject SummonCollider;
	public GameObject RedBar;
	public Transform GreenBar;
	/// <summary>
	/// Seconds SearchAndFollow must find no monster in the current orientation before healing
	/// starts.
	/// </summary>
	public float IdleStartHealingTime;
	/// <summary>
	/// HP added by each heal tick, which Update applies about once per second while healing.
	/// </summary>
	public int IdleHealPerSecond;
	/// <summary>
	/// Shown with the ring on the first selection frame and hidden with it.
	/// </summary>
	public GameObject SelectedSummonLight;
	/// <summary>
	/// Prefab instantiated at each destination chosen by a click in SetMovement.
	/// </summary>
	public GameObject DestinationParticles;

	/// <summary>
	/// Current HP: lowered by SetDamage, raised by HealSummon up to healthControl.healthPoints, and
	/// refilled to that maximum by each setup.
	/// </summary>
	private int _hp;

	/// <summary>
	/// Orientation label used for monster lookup and idle facing; UpdateMovement sets it to the
	/// destination's label as soon as a move starts, not on arrival.
	/// </summary>
	private string _orientation;

	/// <summary>
	/// Position number paired with _orientation; it is 0 before any setup, and AttackNearbyMonsters
	/// makes no lookup while it is 0.
	/// </summary>
	private int _position;

	/// <summary>
	/// Destination labels; MoveIfCloseToCenter reads _destOrientation to choose detours.
	/// </summary>
	private string _destOrientation;

	private int _destPosition;

	/// <summary>
	/// Animation controllers of the appear mesh and the three directional meshes, fetched during
	/// setup; the facing methods write their frame ranges and loop modes.
	/// </summary>
	private animationControl _appearAnim;

	private animationControl _animation1;

	private animationControl _animation2;

	private animationControl _animation3;

	private bool _animationChanged;

	private Vector2 _proportions;

	private bool _summonSelected;

	/// <summary>
	/// Start of the current leg; MoveToNextPosition faces along _moveTo minus this point rather
	/// than from the current position, so the facing stays fixed for a whole leg.
	/// </summary>
	private Vector3 _startPosition;

	/// <summary>
	/// Current waypoint; equals _moveToFinal except while MoveIfCloseToCenter has swapped in a
	/// detour point.
	/// </summary>
	private Vector3 _moveTo;

	/// <summary>
	/// Final destination of the current move, chosen by a click, by SearchAndFollow or by the setup
	/// methods.
	/// </summary>
	private Vector3 _moveToFinal;

	/// <summary>
	/// Attack interval timer; it advances only while standing on the waypoint and is reset to 0 on
	/// each tick.
	/// </summary>
	private float _currentTime;

	private bool _isDead;

	private bool _isAttacking;

	/// <summary>
	/// Seconds since death; Update uses it to time the death pose, the fade-away window and the
	/// respawn.
	/// </summary>
	private float _respawnTimer;

	private float _specialAttackTimer;

	private bool _startAttacking;

	/// <summary>
	/// Time since the object started; Update does nothing else until this reaches 0.3 seconds.
	/// </summary>
	private float _loadCounter;

	private GUIControl _guiControl;

	private MonsterPosition _monsterPosition;

	private LevelQuadrants _levelQuadrants;

	/// <summary>
	/// Label written by AttackTowards; when empty, IdleToDirection faces by _orientation instead. A
	/// move ordered by the player clears it.
	/// </summary>
	private string _justAttackedTo = string.Empty;

	/// <summary>
	/// Key under which the object is registered in ObjectsInLevel, refreshed by
	/// UpdateObjectPosition; MoveIfCloseToCenter also reads _lastOrientation as the current
	/// quadrant.
	/// </summary>
	private int _lastPosition;

	private string _lastOrientation;

	/// <summary>
	/// Limits UpdateObjectPosition to one call per half second.
	/// </summary>
	private float _updateTimer;

	/// <summary>
	/// Time spent in the spawn effect; the effect ends at 4 seconds.
	/// </summary>
	private float _spawnTimer;

	/// <summary>
	/// Time spent in AnimateDeadAway; reset to 0 on respawn.
	/// </summary>
	private float _deadTimer;

	/// <summary>
	/// True from SetStartValues until MakeSpawnEffect finishes; while set, Update runs only the
	/// spawn effect and CanTigerMove returns false.
	/// </summary>
	private bool _justSpawned;

	private float _deadAnimationTimer;

	/// <summary>
	/// SummonMesh1's scale as captured in Start before any setup; meshes are reset to it, and the
	/// spawn and death effects grow and shrink by its x value.
	/// </summary>
	private Vector3 _startSize;

	private SoundControl _summonGrunts;

	/// <summary>
	/// Makes the DieAgain calls and the death sound run only on the first dead frame; both setups
	/// clear it.
	/// </summary>
	private bool _wasDead;

	/// <summary>
	/// Shared timer: it counts idle time before healing starts and, once healing, counts toward
	/// each one-second heal tick.
	/// </summary>
	private float _healTimer;

	private bool _isHealing;

	private bool _firstAppearence;

	private bool _isCaged;

	/// <summary>
	/// Set when selection came through ToogleSelection(true); while set, CheckClickArea neither
	/// toggles on a click over the summon nor moves on a click elsewhere.
	/// </summary>
	private bool _selectedFromOutside;

	private GameObject _summonIcon;

	/// <summary>
	/// Returns false while the spawn effect is running.
	/// </summary>
	public virtual bool CanTigerMove()
	{
		return !_justSpawned;
	}

	public virtual int GetTheHP()
	{
		return _hp;
	}

	/// <summary>
	/// Asks the icon whether the current click hit it; SetSummonIcon must have been called first.
	/// </summary>
	public virtual bool ClickedInIcon()
	{
		return ((TigerSummonIcon)_summonIcon.GetComponent(typeof(TigerSummonIcon))).CheckIfClickedIcon();
	}

	/// <summary>
	/// Must be called before Start when the summon is not caged, since SetStartValues writes HP to
	/// this icon, and before any damage or healing.
	/// </summary>
	public virtual void SetSummonIcon(GameObject theIcon)
	{
		_summonIcon = theIcon;
	}

	public virtual bool CheckIfCaged()
	{
		return _isCaged;
	}

	/// <summary>
	/// Flips selection and returns the new state; sound 1 plays only when becoming selected. Start
	/// must have run first, because _summonGrunts is fetched there.
	/// </summary>
	public virtual bool ToogleSelection(bool fromOutside)
	{
		_summonSelected = !_summonSelected;
		if (_summonSelected)
		{
			_summonGrunts.PlaySound(1);
		}
		_selectedFromOutside = fromOutside;
		return _summonSelected;
	}

	/// <summary>
	/// Hides the ring and light only when not selected, and forgets an outside selection so the
	/// next click on the summon can toggle it again.
	/// </summary>
	public virtual void DeactivateIfNotSelected()
	{
		if (!_summonSelected)
		{
			if (SpawnSelection.activeInHierarchy)
			{
				SpawnSelection.SetActive(false);
			}
			if (SelectedSummonLight.activeInHierarchy)
			{
				SelectedSummonLight.SetActive(false);
			}
			_selectedFromOutside = false;
		}
	}

	/// <summary>
	/// Performs the same move order as the second branch of CheckClickArea. Flipping the selection
	/// turns a selected summon off once it has a destination, and clearing _justAttackedTo makes
	/// the idle facing follow the new orientation.
	/// </summary>
	public virtual void SetMoveToMousePosition()
	{
		SetMovement();
		_summonSelected = !_summonSelected;
		_justAttackedTo = string.Empty;
		_summonGrunts.PlaySound(2);
	}

	/// <summary>
	/// _firstAppearence is true until GUIControl.TigerFound is set; Start uses it to choose the
	/// caged setup over the normal spawn.
	/// </summary>
	public virtual void CheckIfIsFirst()
	{
		_firstAppearence = !GUIControl.TigerFound;
	}

	public virtual bool CheckIfAttacking()
	{
		return _isAttacking;
	}

	public virtual string GetAttackDirection()
	{
		return _justAttackedTo;
	}

	public virtual string GetOrientation()
	{
		return _orientation;
	}

	public virtual int GetPosition()
	{
		return _position;
	}

	public virtual void SetPosition(int newPosition)
	{
		_position = newPosition;
	}

	public virtual void SetOrientation(string newOrientation)
	{
		_orientation = newOrientation;
	}

	/// <summary>
	/// Screen pixels per world unit, measured by projecting the world origin and (1,1,0). Example:
	/// if they land at (400,300) and (450,350), the result is (50,50). CheckClickArea recomputes it
	/// on each click so camera changes are picked up.
	/// </summary>
	public virtual void SetProportions()
	{
		Vector3 originOnScreen = Camera.main.WorldToScreenPoint(new Vector3(0, 0, 0));
		Vector3 unitOnScreen = Camera.main.WorldToScreenPoint(new Vector3(1, 1, 0));
		_proportions = new Vector2(unitOnScreen.x - originOnScreen.x, unitOnScreen.y - originOnScreen.y);
	}

	/// <summary>
	/// Adds healValue and clamps the sum to healthControl.healthPoints truncated to int; for
	/// example, HP 90 plus 20 with a maximum of 100 gives 100. Only the upper bound is applied
	/// here, and death handling is done only in SetDamage.
	/// </summary>
	public virtual void HealSummon(int healValue)
	{
		int newHp = _hp + healValue;
		if (!(newHp <= ((healthControl)GetComponent(typeof(healthControl))).healthPoints))
		{
			newHp = (int)((healthControl)GetComponent(typeof(healthControl))).healthPoints;
		}
		_hp = newHp;
		((TigerSummonIcon)_summonIcon.GetComponent(typeof(TigerSummonIcon))).SetNewHealthPoints(_hp);
	}

	/// <summary>
	/// Turns the mouse position into a destination quadrant, spawns the marker there without
	/// keeping a reference, and stores the destination labels. UpdateMovement then makes it the
	/// current waypoint, so the walk starts in the same Update.
	/// </summary>
	public virtual void SetMovement()
	{
		Vector3 position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		_moveToFinal = LevelQuadrants.getClosestQuadrant(position);
		GameObject spawnedParticles = (GameObject)UnityEngine.Object.Instantiate(DestinationParticles, _moveToFinal, DestinationParticles.transform.rotation);
		_destPosition = LevelQuadrants.getPosition(_moveToFinal);
		_destOrientation = LevelQuadrants.getOrientation(_moveToFinal);
		_startPosition = transform.position;
		_animationChanged = false;
		UpdateMovement();
	}

	/// <summary>
	/// Commits the destination: the waypoint becomes _moveToFinal, the orientation and position
	/// take the destination's values at once, and the leg start becomes the current position.
	/// MoveToNextPosition also calls this on reaching a detour point, which resumes the trip toward
	/// the final destination.
	/// </summary>
	public virtual void UpdateMovement()
	{
		_moveTo = _moveToFinal;
		_orientation = _destOrientation;
		_position = _destPosition;
		_startPosition = transform.position;
	}

	/// <summary>
	/// Returns the neighbouring compass label. With isLeft it steps counter-clockwise (N gives NW);
	/// otherwise it steps clockwise (N gives NE). Any label outside the eight, null included, gives
	/// "N".
	/// </summary>
	public virtual string GetCloseOrientation(string theOrientation, bool isLeft)
	{
		return (!(theOrientation == "N")) ? ((!(theOrientation == "NE")) ? ((!(theOrientation == "E")) ? ((!(theOrientation == "SE")) ? ((!(theOrientation == "S")) ? ((!(theOrientation == "SW")) ? ((!(theOrientation == "W")) ? ((!(theOrientation == "NW")) ? "N" : ((!isLeft) ? "N" : "W")) : ((!isLeft) ? "NW" : "SW")) : ((!isLeft) ? "W" : "S")) : ((!isLeft) ? "SW" : "SE")) : ((!isLeft) ? "S" : "E")) : ((!isLeft) ? "SE" : "NE")) : ((!isLeft) ? "E" : "N")) : ((!isLeft) ? "NE" : "NW");
	}

	/// <summary>
	/// Handles a released left click. A click over the sprite toggles selection unless the summon
	/// was selected from outside; otherwise a selected summon is sent to the clicked quadrant,
	/// unless the click hit its icon. The ring and light are then hidden if the summon ends up
	/// unselected.
	/// </summary>
	public virtual void CheckClickArea()
	{
		SetProportions();
		Vector3 theMonster = Camera.main.WorldToScreenPoint(transform.position);
		if (CheckIfInside(theMonster) && !_selectedFromOutside)
		{
			ToogleSelection(false);
		}
		else if (_summonSelected && !_selectedFromOutside && !ClickedInIcon())
		{
			SetMovement();
			_summonSelected = !_summonSelected;
			_justAttackedTo = string.Empty;
			_summonGrunts.PlaySound(2);
		}
		DeactivateIfNotSelected();
	}

	/// <summary>
	/// Hit test in screen space: a box centred on the summon's screen point, with half sizes of
	/// _proportions times half of SummonMesh1's local scale, made positive so mirrored scales work.
	/// Edges are excluded. Example: proportions (50,50) and scale (2,2) give 50-pixel halves, so
	/// with the summon at x 400 a click must fall strictly between 350 and 450. SetProportions must
	/// run first.
	/// </summary>
	public virtual bool CheckIfInside(Vector3 theMonster)
	{
		Vector2 halfSize = new Vector2(_proportions.x * (SummonMesh1.localScale.x / 2f), _proportions.y * (SummonMesh1.localScale.y / 2f));
		Vector2 clickPoint = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		if (!(halfSize.x >= 0))
		{
			halfSize.x *= -1f;
		}
		if (!(halfSize.y >= 0))
		{
			halfSize.y *= -1f;
		}
		bool insideX = false;
		bool insideY = false;
		if (!(clickPoint.x >= theMonster.x + halfSize.x) && !(clickPoint.x <= theMonster.x - halfSize.x))
		{
			insideX = true;
		}
		if (!(clickPoint.y >= theMonster.y + halfSize.y) && !(clickPoint.y <= theMonster.y - halfSize.y))
		{
			insideY = true;
		}
		return (insideX && insideY) ? true : false;
	}

	/// <summary>
	/// Picks the walk pose from the leg direction. The signs of x and y pick a quarter. Inside it,
	/// a direction counts as vertical when |x| is under 0.3|y| (0.25 in the -x,+y quarter), as
	/// horizontal when 0.3|x| exceeds |y|, and as diagonal otherwise. Walk frames are 8–16 for
	/// straight directions and 40–48 for diagonals. Example: (1,5) is vertical and uses mesh 3,
	/// (5,1) is horizontal, and (2,2) is diagonal; a zero vector lands in the first quarter's
	/// diagonal case.
	/// </summary>
	public virtual void TurnToDirection(Vector3 theDirection)
	{
		int meshIndex = 0;
		// Directions on an axis go to the first quarter whose test they pass.
		if (!(theDirection.x < 0) && !(theDirection.y < 0))
		{
			if (!(theDirection.x >= theDirection.y * 0.3f))
			{
				meshIndex = 3;
				_animation3.walkAnimationStart = 8;
				_animation3.walkAnimationEnd = 16;
				_animation3.changeMaterial(_animation3.atlas3, 1);
			}
			else if (!(theDirection.x * 0.3f <= theDirection.y))
			{
				meshIndex = 2;
				_animation2.walkAnimationStart = 8;
				_animation2.walkAnimationEnd = 16;
				_animation2.changeMaterial(_animation2.atlas2, -1);
			}
			else
			{
				meshIndex = 2;
				_animation2.walkAnimationStart = 40;
				_animation2.walkAnimationEnd = 48;
				_animation2.changeMaterial(_animation2.atlas2, -1);
			}
		}
		else if (!(theDirection.x < 0) && !(theDirection.y > 0))
		{
			if (!(theDirection.x >= theDirection.y * -0.3f))
			{
				meshIndex = 1;
				_animation1.walkAnimationStart = 8;
				_animation1.walkAnimationEnd = 16;
				_animation1.changeMaterial(_animation1.atlas1, 1);
			}
			else if (!(theDirection.x * 0.3f <= theDirection.y * -1f))
			{
				meshIndex = 2;
				_animation2.walkAnimationStart = 8;
				_animation2.walkAnimationEnd = 16;
				_animation2.changeMaterial(_animation2.atlas2, -1);
			}
			else
			{
				meshIndex = 1;
				_animation1.walkAnimationStart = 40;
				_animation1.walkAnimationEnd = 48;
				_animation1.changeMaterial(_animation1.atlas1, -1);
			}
		}
		else if (!(theDirection.x > 0) && !(theDirection.y > 0))
		{
			if (!(theDirection.x * -1f >= theDirection.y * -0.3f))
			{
				meshIndex = 1;
				_animation1.walkAnimationStart = 8;
				_animation1.walkAnimationEnd = 16;
				_animation1.changeMaterial(_animation1.atlas1, 1);
			}
			else if (!(theDirection.x * -0.3f <= theDirection.y * -1f))
			{
				meshIndex = 2;
				_animation2.walkAnimationStart = 8;
				_animation2.walkAnimationEnd = 16;
				_animation2.changeMaterial(_animation2.atlas2, 1);
			}
			else
			{
				meshIndex = 1;
				_animation1.walkAnimationStart = 40;
				_animation1.walkAnimationEnd = 48;
				_animation1.changeMaterial(_animation1.atlas1, 1);
			}
		}
		else if (!(theDirection.x > 0) && !(theDirection.y < 0))
		{
			if (!(theDirection.x * -1f >= theDirection.y * 0.25f))
			{
				meshIndex = 3;
				_animation3.walkAnimationStart = 8;
				_animation3.walkAnimationEnd = 16;
				_animation3.changeMaterial(_animation3.atlas3, 1);
			}
			else if (!(theDirection.x * -0.3f <= theDirection.y))
			{
				meshIndex = 2;
				_animation2.walkAnimationStart = 8;
				_animation2.walkAnimationEnd = 16;
				_animation2.changeMaterial(_animation2.atlas2, 1);
			}
			else
			{
				meshIndex = 2;
				_animation2.walkAnimationStart = 40;
				_animation2.walkAnimationEnd = 48;
				_animation2.changeMaterial(_animation2.atlas2, 1);
			}
		}
		// Shows only the chosen mesh, sets its animationLoop to 1 and the others to 0; with
		// meshIndex 0 nothing changes.
		if (meshIndex == 1)
		{
			if (!SummonMesh1.renderer.enabled)
			{
				SummonMesh1.renderer.enabled = true;
			}
			if (SummonMesh2.renderer.enabled)
			{
				SummonMesh2.renderer.enabled = false;
			}
			if (SummonMesh3.renderer.enabled)
			{
				SummonMesh3.renderer.enabled = false;
			}
			_animation1.animationLoop = 1;
			_animation2.animationLoop = 0;
			_animation3.animationLoop = 0;
		}
		else if (meshIndex == 2)
		{
			if (SummonMesh1.renderer.enabled)
			{
				SummonMesh1.renderer.enabled = false;
			}
			if (!SummonMesh2.renderer.enabled)
			{
				SummonMesh2.renderer.enabled = true;
			}
			if (SummonMesh3.renderer.enabled)
			{
				SummonMesh3.renderer.enabled = false;
			}
			_animation1.animationLoop = 0;
			_animation2.animationLoop = 1;
			_animation3.animationLoop = 0;
		}
		if (meshIndex == 3)
		{
			if (SummonMesh1.renderer.enabled)
			{
				SummonMesh1.renderer.enabled = false;
			}
			if (SummonMesh2.renderer.enabled)
			{
				SummonMesh2.renderer.enabled = false;
			}
			if (!SummonMesh3.renderer.enabled)
			{
				SummonMesh3.renderer.enabled = true;
			}
			_animation1.animationLoop = 0;
			_animation2.animationLoop = 0;
			_animation3.animationLoop = 1;
		}
	}

	/// <summary>
	/// Idle pose: frames 0–8 for straight labels and 32–40 for diagonals. With no recent attack it
	/// follows _orientation. After AttackTowards it follows _justAttackedTo, whose labels map to
	/// the same mesh and sign the attack used; for example, "S" from a mostly +y attack gives mesh
	/// 3, like orientation N. An unknown label leaves the meshes unchanged.
	/// </summary>
	public virtual void IdleToDirection()
	{
		int meshIndex = 0;
		if (_justAttackedTo == string.Empty)
		{
			if (_orientation == "N")
			{
				meshIndex = 3;
				_animation3.walkAnimationStart = 0;
				_animation3.walkAnimationEnd = 8;
				_animation3.changeMaterial(_animation3.atlas3, 1);
			}
			else if (_orientation == "NE")
			{
				meshIndex = 2;
				_animation2.walkAnimationStart = 32;
				_animation2.walkAnimationEnd = 40;
				_animation2.changeMaterial(_animation2.atlas2, -1);
			}
			else if (_orientation == "E")
			{
				meshIndex = 2;
				_animation2.walkAnimationStart = 0;
				_animation2.walkAnimationEnd = 8;
				_animation2.changeMaterial(_animation2.atlas2, -1);
			}
			else if (_orientation == "SE")
			{
				meshIndex = 1;
				_animation1.walkAnimationStart = 32;
				_animation1.walkAnimationEnd = 40;
				_animation1.changeMaterial(_animation1.atlas1, -1);
			}
			else if (_orientation == "S")
			{
				meshIndex = 1;
				_animation1.walkAnimationStart = 0;
				_animation1.walkAnimationEnd = 8;
				_animation1.changeMaterial(_animation1.atlas1, 1);
			}
			else if (_orientation == "SW")
			{
				meshIndex = 1;
				_animation1.walkAnimationStart = 32;
				_animation1.walkAnimationEnd = 40;
				_animation1.changeMaterial(_animation1.atlas1, 1);
			}
			else if (_orientation == "W")
			{
				meshIndex = 2;
				_animation2.walkAnimationStart = 0;
				_animation2.walkAnimationEnd = 8;
				_animation2.changeMaterial(_animation2.atlas2, 1);
			}
			else if (_orientation == "NW")
			{
				meshIndex = 2;
				_animation2.walkAnimationStart = 32;
				_animation2.walkAnimationEnd = 40;
				_animation2.changeMaterial(_animation2.atlas2, 1);
			}
		}
		else if (_justAttackedTo == "S")
		{
			meshIndex = 3;
			_animation3.walkAnimationStart = 0;
			_animation3.walkAnimationEnd = 8;
			_animation3.changeMaterial(_animation3.atlas3, 1);
		}
		else if (_justAttackedTo == "SW")
		{
			meshIndex = 2;
			_animation2.walkAnimationStart = 32;
			_animation2.walkAnimationEnd = 40;
			_animation2.changeMaterial(_animation2.atlas2, -1);
		}
		else if (_justAttackedTo == "W")
		{
			meshIndex = 2;
			_animation2.walkAnimationStart = 0;
			_animation2.walkAnimationEnd = 8;
			_animation2.changeMaterial(_animation2.atlas2, -1);
		}
		else if (_justAttackedTo == "NW")
		{
			meshIndex = 1;
			_animation1.walkAnimationStart = 32;
			_animation1.walkAnimationEnd = 40;
			_animation1.changeMaterial(_animation1.atlas1, -1);
		}
		else if (_justAttackedTo == "N")
		{
			meshIndex = 1;
			_animation1.walkAnimationStart = 0;
			_animation1.walkAnimationEnd = 8;
			_animation1.changeMaterial(_animation1.atlas1, 1);
		}
		else if (_justAttackedTo == "NE")
		{
			meshIndex = 1;
			_animation1.walkAnimationStart = 32;
			_animation1.walkAnimationEnd = 40;
			_animation1.changeMaterial(_animation1.atlas1, 1);
		}
		else if (_justAttackedTo == "E")
		{
			meshIndex = 2;
			_animation2.walkAnimationStart = 0;
			_animation2.walkAnimationEnd = 8;
			_animation2.changeMaterial(_animation2.atlas2, 1);
		}
		else if (_justAttackedTo == "SE")
		{
			meshIndex = 2;
			_animation2.walkAnimationStart = 32;
			_animation2.walkAnimationEnd = 40;
			_animation2.changeMaterial(_animation2.atlas2, 1);
		}
		if (meshIndex == 1)
		{
			if (!SummonMesh1.renderer.enabled)
			{
				SummonMesh1.renderer.enabled = true;
			}
			if (SummonMesh2.renderer.enabled)
			{
				SummonMesh2.renderer.enabled = false;
			}
			if (SummonMesh3.renderer.enabled)
			{
				SummonMesh3.renderer.enabled = false;
			}
			_animation1.animationLoop = 1;
			_animation2.animationLoop = 0;
			_animation3.animationLoop = 0;
		}
		else if (meshIndex == 2)
		{
			if (SummonMesh1.renderer.enabled)
			{
				SummonMesh1.renderer.enabled = false;
			}
			if (!SummonMesh2.renderer.enabled)
			{
				SummonMesh2.renderer.enabled = true;
			}
			if (SummonMesh3.renderer.enabled)
			{
				SummonMesh3.renderer.enabled = false;
			}
			_animation1.animationLoop = 0;
			_animation2.animationLoop = 1;
			_animation3.animationLoop = 0;
		}
		if (meshIndex == 3)
		{
			if (SummonMesh1.renderer.enabled)
			{
				SummonMesh1.renderer.enabled = false;
			}
			if (SummonMesh2.renderer.enabled)
			{
				SummonMesh2.renderer.enabled = false;
			}
			if (!SummonMesh3.renderer.enabled)
			{
				SummonMesh3.renderer.enabled = true;
			}
			_animation1.animationLoop = 0;
			_animation2.animationLoop = 0;
			_animation3.animationLoop = 1;
		}
	}

	/// <summary>
	/// Turns toward an attacked monster using the same quarter and ratio tests as TurnToDirection,
	/// with attack frames 16–24 for straight directions and 48–56 for diagonals. It records in
	/// _justAttackedTo the label opposite to the _orientation label with the same pose: a mostly +y
	/// target records "S", whose idle pose matches orientation N.
	/// </summary>
	public virtual void AttackTowards(Vector3 theDirection)
	{
		int meshIndex = 0;
		if (!(theDirection.x < 0) && !(theDirection.y < 0))
		{
			if (!(theDirection.x >= theDirection.y * 0.3f))
			{
				meshIndex = 3;
				_justAttackedTo = "S";
				_animation3.walkAnimationStart = 16;
				_animation3.walkAnimationEnd = 24;
				_animation3.changeMaterial(_animation3.atlas3, 1);
			}
			else if (!(theDirection.x * 0.3f <= theDirection.y))
			{
				meshIndex = 2;
				_justAttackedTo = "W";
				_animation2.walkAnimationStart = 16;
				_animation2.walkAnimationEnd = 24;
				_animation2.changeMaterial(_animation2.atlas2, -1);
			}
			else
			{
				meshIndex = 2;
				_justAttackedTo = "SW";
				_animation2.walkAnimationStart = 48;
				_animation2.walkAnimationEnd = 56;
				_animation2.changeMaterial(_animation2.atlas2, -1);
			}
		}
		else if (!(theDirection.x < 0) && !(theDirection.y > 0))
		{
			if (!(theDirection.x >= theDirection.y * -0.3f))
			{
				meshIndex = 1;
				_justAttackedTo = "N";
				_animation1.walkAnimationStart = 16;
				_animation1.walkAnimationEnd = 24;
				_animation1.changeMaterial(_animation1.atlas1, 1);
			}
			else if (!(theDirection.x * 0.3f <= theDirection.y * -1f))
			{
				meshIndex = 2;
				_justAttackedTo = "W";
				_animation2.walkAnimationStart = 16;
				_animation2.walkAnimationEnd = 24;
				_animation2.changeMaterial(_animation2.atlas2, -1);
			}
			else
			{
				meshIndex = 1;
				_justAttackedTo = "NW";
				_animation1.walkAnimationStart = 48;
				_animation1.walkAnimationEnd = 56;
				_animation1.changeMaterial(_animation1.atlas1, -1);
			}
		}
		else if (!(theDirection.x > 0) && !(theDirection.y > 0))
		{
			if (!(theDirection.x * -1f >= theDirection.y * -0.3f))
			{
				meshIndex = 1;
				_justAttackedTo = "N";
				_animation1.walkAnimationStart = 16;
				_animation1.walkAnimationEnd = 24;
				_animation1.changeMaterial(_animation1.atlas1, 1);
			}
			else if (!(theDirection.x * -0.3f <= theDirection.y * -1f))
			{
				meshIndex = 2;
				_justAttackedTo = "E";
				_animation2.walkAnimationStart = 16;
				_animation2.walkAnimationEnd = 24;
				_animation2.changeMaterial(_animation2.atlas2, 1);
			}
			else
			{
				meshIndex = 1;
				_justAttackedTo = "NE";
				_animation1.walkAnimationStart = 48;
				_animation1.walkAnimationEnd = 56;
				_animation1.changeMaterial(_animation1.atlas1, 1);
			}
		}
		else if (!(theDirection.x > 0) && !(theDirection.y < 0))
		{
			if (!(theDirection.x * -1f >= theDirection.y * 0.25f))
			{
				meshIndex = 3;
				_justAttackedTo = "S";
				_animation3.walkAnimationStart = 16;
				_animation3.walkAnimationEnd = 24;
				_animation3.changeMaterial(_animation3.atlas3, 1);
			}
			else if (!(theDirection.x * -0.3f <= theDirection.y))
			{
				meshIndex = 2;
				_justAttackedTo = "E";
				_animation2.walkAnimationStart = 16;
				_animation2.walkAnimationEnd = 24;
				_animation2.changeMaterial(_animation2.atlas2, 1);
			}
			else
			{
				meshIndex = 2;
				_justAttackedTo = "SE";
				_animation2.walkAnimationStart = 48;
				_animation2.walkAnimationEnd = 56;
				_animation2.changeMaterial(_animation2.atlas2, 1);
			}
		}
		if (meshIndex == 1)
		{
			if (!SummonMesh1.renderer.enabled)
			{
				SummonMesh1.renderer.enabled = true;
			}
			if (SummonMesh2.renderer.enabled)
			{
				SummonMesh2.renderer.enabled = false;
			}
			if (SummonMesh3.renderer.enabled)
			{
				SummonMesh3.renderer.enabled = false;
			}
			_animation1.animationLoop = 1;
			_animation2.animationLoop = 0;
			_animation3.animationLoop = 0;
		}
		else if (meshIndex == 2)
		{
			if (SummonMesh1.renderer.enabled)
			{
				SummonMesh1.renderer.enabled = false;
			}
			if (!SummonMesh2.renderer.enabled)
			{
				SummonMesh2.renderer.enabled = true;
			}
			if (SummonMesh3.renderer.enabled)
			{
				SummonMesh3.renderer.enabled = false;
			}
			_animation1.animationLoop = 0;
			_animation2.animationLoop = 1;
			_animation3.animationLoop = 0;
		}
		if (meshIndex == 3)
		{
			if (SummonMesh1.renderer.enabled)
			{
				SummonMesh1.renderer.enabled = false;
			}
			if (SummonMesh2.renderer.enabled)
			{
				SummonMesh2.renderer.enabled = false;
			}
			if (!SummonMesh3.renderer.enabled)
			{
				SummonMesh3.renderer.enabled = true;
			}
			_animation1.animationLoop = 0;
			_animation2.animationLoop = 0;
			_animation3.animationLoop = 1;
		}
	}

	/// <summary>
	/// Attack pose from _orientation alone, used after hits on a multi-target tick: frames 16–24
	/// for straight labels and 48–56 for diagonals, with the same mesh and sign choice as the idle
	/// table.
	/// </summary>
	public virtual void AttackToDirection()
	{
		int meshIndex = 0;
		if (_orientation == "N")
		{
			meshIndex = 3;
			_animation3.walkAnimationStart = 16;
			_animation3.walkAnimationEnd = 24;
			_animation3.changeMaterial(_animation3.atlas3, 1);
		}
		else if (_orientation == "NE")
		{
			meshIndex = 2;
			_animation2.walkAnimationStart = 48;
			_animation2.walkAnimationEnd = 56;
			_animation2.changeMaterial(_animation2.atlas2, -1);
		}
		else if (_orientation == "E")
		{
			meshIndex = 2;
			_animation2.walkAnimationStart = 16;
			_animation2.walkAnimationEnd = 24;
			_animation2.changeMaterial(_animation2.atlas2, -1);
		}
		else if (_orientation == "SE")
		{
			meshIndex = 1;
			_animation1.walkAnimationStart = 48;
			_animation1.walkAnimationEnd = 56;
			_animation1.changeMaterial(_animation1.atlas1, -1);
		}
		else if (_orientation == "S")
		{
			meshIndex = 1;
			_animation1.walkAnimationStart = 16;
			_animation1.walkAnimationEnd = 24;
			_animation1.changeMaterial(_animation1.atlas1, 1);
		}
		else if (_orientation == "SW")
		{
			meshIndex = 1;
			_animation1.walkAnimationStart = 48;
			_animation1.walkAnimationEnd = 56;
			_animation1.changeMaterial(_animation1.atlas1, 1);
		}
		else if (_orientation == "W")
		{
			meshIndex = 2;
			_animation2.walkAnimationStart = 16;
			_animation2.walkAnimationEnd = 24;
			_animation2.changeMaterial(_animation2.atlas2, 1);
		}
		else if (_orientation == "NW")
		{
			meshIndex = 2;
			_animation2.walkAnimationStart = 48;
			_animation2.walkAnimationEnd = 56;
			_animation2.changeMaterial(_animation2.atlas2, 1);
		}
		if (meshIndex == 1)
		{
			if (!SummonMesh1.renderer.enabled)
			{
				SummonMesh1.renderer.enabled = true;
			}
			if (SummonMesh2.renderer.enabled)
			{
				SummonMesh2.renderer.enabled = false;
			}
			if (SummonMesh3.renderer.enabled)
			{
				SummonMesh3.renderer.enabled = false;
			}
			_animation1.animationLoop = 1;
			_animation2.animationLoop = 0;
			_animation3.animationLoop = 0;
		}
		else if (meshIndex == 2)
		{
			if (SummonMesh1.renderer.enabled)
			{
				SummonMesh1.renderer.enabled = false;
			}
			if (!SummonMesh2.renderer.enabled)
			{
				SummonMesh2.renderer.enabled = true;
			}
			if (SummonMesh3.renderer.enabled)
			{
				SummonMesh3.renderer.enabled = false;
			}
			_animation1.animationLoop = 0;
			_animation2.animationLoop = 1;
			_animation3.animationLoop = 0;
		}
		if (meshIndex == 3)
		{
			if (SummonMesh1.renderer.enabled)
			{
				SummonMesh1.renderer.enabled = false;
			}
			if (SummonMesh2.renderer.enabled)
			{
				SummonMesh2.renderer.enabled = false;
			}
			if (!SummonMesh3.renderer.enabled)
			{
				SummonMesh3.renderer.enabled = true;
			}
			_animation1.animationLoop = 0;
			_animation2.animationLoop = 0;
			_animation3.animationLoop = 1;
		}
	}

	/// <summary>
	/// Death pose from _orientation: sets die frames 24–32 for straight labels or 56–64 for
	/// diagonals, and gives the chosen mesh animationLoop 3 instead of 1. SetDamage calls it when
	/// HP reaches zero.
	/// </summary>
	public virtual void DieToDirection()
	{
		int meshIndex = 0;
		if (_orientation == "N")
		{
			meshIndex = 3;
			_animation3.dieAnimationStart = 24;
			_animation3.dieAnimationEnd = 32;
			_animation3.changeMaterial(_animation3.atlas3, 1);
		}
		else if (_orientation == "NE")
		{
			meshIndex = 2;
			_animation2.dieAnimationStart = 56;
			_animation2.dieAnimationEnd = 64;
			_animation2.changeMaterial(_animation2.atlas2, -1);
		}
		else if (_orientation == "E")
		{
			meshIndex = 2;
			_animation2.dieAnimationStart = 24;
			_animation2.dieAnimationEnd = 32;
			_animation2.changeMaterial(_animation2.atlas2, -1);
		}
		else if (_orientation == "SE")
		{
			meshIndex = 1;
			_animation1.dieAnimationStart = 56;
			_animation1.dieAnimationEnd = 64;
			_animation1.changeMaterial(_animation1.atlas1, -1);
		}
		else if (_orientation == "S")
		{
			meshIndex = 1;
			_animation1.dieAnimationStart = 24;
			_animation1.dieAnimationEnd = 32;
			_animation1.changeMaterial(_animation1.atlas1, 1);
		}
		else if (_orientation == "SW")
		{
			meshIndex = 1;
			_animation1.dieAnimationStart = 56;
			_animation1.dieAnimationEnd = 64;
			_animation1.changeMaterial(_animation1.atlas1, 1);
		}
		else if (_orientation == "W")
		{
			meshIndex = 2;
			_animation2.dieAnimationStart = 24;
			_animation2.dieAnimationEnd = 32;
			_animation2.changeMaterial(_animation2.atlas2, 1);
		}
		else if (_orientation == "NW")
		{
			meshIndex = 2;
			_animation2.dieAnimationStart = 56;
			_animation2.dieAnimationEnd = 64;
			_animation2.changeMaterial(_animation2.atlas2, 1);
		}
		if (meshIndex == 1)
		{
			if (!SummonMesh1.renderer.enabled)
			{
				SummonMesh1.renderer.enabled = true;
			}
			if (SummonMesh2.renderer.enabled)
			{
				SummonMesh2.renderer.enabled = false;
			}
			if (SummonMesh3.renderer.enabled)
			{
				SummonMesh3.renderer.enabled = false;
			}
			_animation1.animationLoop = 3;
			_animation2.animationLoop = 0;
			_animation3.animationLoop = 0;
		}
		else if (meshIndex == 2)
		{
			if (SummonMesh1.renderer.enabled)
			{
				SummonMesh1.renderer.enabled = false;
			}
			if (!SummonMesh2.renderer.enabled)
			{
				SummonMesh2.renderer.enabled = true;
			}
			if (SummonMesh3.renderer.enabled)
			{
				SummonMesh3.renderer.enabled = false;
			}
			_animation1.animationLoop = 0;
			_animation2.animationLoop = 3;
			_animation3.animationLoop = 0;
		}
		if (meshIndex == 3)
		{
			if (SummonMesh1.renderer.enabled)
			{
				SummonMesh1.renderer.enabled = false;
			}
			if (SummonMesh2.renderer.enabled)
			{
				SummonMesh2.renderer.enabled = false;
			}
			if (!SummonMesh3.renderer.enabled)
			{
				SummonMesh3.renderer.enabled = true;
			}
			_animation1.animationLoop = 0;
			_animation2.animationLoop = 0;
			_animation3.animationLoop = 3;
		}
	}

	/// <summary>
	/// Advances one frame along the current leg at Speed units per second; for example, Speed 3 at
	/// 0.02 s per frame moves 0.06 units. Vector3.MoveTowards lands exactly on the target when it
	/// is closer than one step, so the equality test below can succeed; reaching a detour point
	/// then restores the final destination through UpdateMovement.
	/// </summary>
	public virtual void MoveToNextPosition()
	{
		Vector3 theDirection = _moveTo - _startPosition;
		TurnToDirection(theDirection);
		transform.position = Vector3.MoveTowards(transform.position, _moveTo, Time.deltaTime * Speed);
		// Runs after the step, so a detour chosen here becomes the target checked below.
		MoveIfCloseToCenter();
		if (transform.position == _moveTo)
		{
			UpdateMovement();
		}
	}

	/// <summary>
	/// When the summon is within 6 units of the origin and nearer the origin than its waypoint, a
	/// destination roughly opposite the current quadrant _lastOrientation is replaced by position 1
	/// of a neighbouring orientation. Example: in N heading to S or SE, the waypoint becomes E
	/// position 1; heading to SW gives W position 1. Pairs not listed keep the waypoint.
	/// _lastOrientation refreshes only every half second, through UpdateObjectPosition.
	/// </summary>
	public virtual void MoveIfCloseToCenter()
	{
		float distanceToCenter = Vector3.Distance(transform.position, new Vector3(0, 0, 0));
		float distanceToDestination = Vector3.Distance(transform.position, _moveTo);
		if (!(distanceToCenter >= 6) && !(distanceToCenter >= distanceToDestination))
		{
			if (_lastOrientation == "N")
			{
				if (_destOrientation == "SE" || _destOrientation == "S")
				{
					_moveTo = LevelQuadrants.getFromQuadrant("E", 1);
				}
				if (_destOrientation == "SW")
				{
					_moveTo = LevelQuadrants.getFromQuadrant("W", 1);
				}
			}
			if (_lastOrientation == "NE")
			{
				if (_destOrientation == "S" || _destOrientation == "SW")
				{
					_moveTo = LevelQuadrants.getFromQuadrant("SE", 1);
				}
				if (_destOrientation == "W")
				{
					_moveTo = LevelQuadrants.getFromQuadrant("NW", 1);
				}
			}
			if (_lastOrientation == "E")
			{
				if (_destOrientation == "SW" || _destOrientation == "W")
				{
					_moveTo = LevelQuadrants.getFromQuadrant("S", 1);
				}
				if (_destOrientation == "NW")
				{
					_moveTo = LevelQuadrants.getFromQuadrant("N", 1);
				}
			}
			if (_lastOrientation == "SE")
			{
				if (_destOrientation == "W" || _destOrientation == "NW")
				{
					_moveTo = LevelQuadrants.getFromQuadrant("SW", 1);
				}
				if (_destOrientation == "N")
				{
					_moveTo = LevelQuadrants.getFromQuadrant("NE", 1);
				}
			}
			if (_lastOrientation == "S")
			{
				if (_destOrientation == "NW" || _destOrientation == "N")
				{
					_moveTo = LevelQuadrants.getFromQuadrant("W", 1);
				}
				if (_destOrientation == "NE")
				{
					_moveTo = LevelQuadrants.getFromQuadrant("E", 1);
				}
			}
			if (_lastOrientation == "SW")
			{
				if (_destOrientation == "N" || _destOrientation == "NE")
				{
					_moveTo = LevelQuadrants.getFromQuadrant("NW", 1);
				}
				if (_destOrientation == "E")
				{
					_moveTo = LevelQuadrants.getFromQuadrant("SE", 1);
				}
			}
			if (_lastOrientation == "W")
			{
				if (_destOrientation == "NE" || _destOrientation == "E")
				{
					_moveTo = LevelQuadrants.getFromQuadrant("N", 1);
				}
				if (_destOrientation == "SE")
				{
					_moveTo = LevelQuadrants.getFromQuadrant("S", 1);
				}
			}
			if (_lastOrientation == "NW")
			{
				if (_destOrientation == "E" || _destOrientation == "SE")
				{
					_moveTo = LevelQuadrants.getFromQuadrant("NE", 1);
				}
				if (_destOrientation == "S")
				{
					_moveTo = LevelQuadrants.getFromQuadrant("SW", 1);
				}
			}
		}
	}

	/// <summary>
	/// Runs only while standing on the waypoint. Once _currentTime passes AttackDelay, the timer
	/// resets and monsters are looked up in the summon's own quadrant, falling back to position + 1
	/// when that is empty and the position is below 3. With no monsters it clears _isAttacking and
	/// idles. Between ticks it returns to idle after one second, so with AttackDelay 2 the attack
	/// pose shows for about a second and the idle pose for the next.
	/// </summary>
	public virtual void AttackNearbyMonsters()
	{
		if (_isDead)
		{
			return;
		}
		_currentTime += Time.deltaTime;
		if (!(_currentTime <= AttackDelay))
		{
			_currentTime = 0f;
			// A null orientation or the default position 0 lets the tick pass without any lookup.
			if (_orientation != null && _position != 0)
			{
				UnityScript.Lang.Array monsters = MonsterPosition.getMonstersFrom(_orientation, _position);
				if (monsters.length == 0 && _position < 3)
				{
					monsters = MonsterPosition.getMonstersFrom(_orientation, _position + 1);
				}
				if (monsters.length > 0)
				{
					_isAttacking = true;
					int attackCount = 0;
					bool hitAny = false;
					// Number of list entries checked, not a count of hits: a cap of 0 or a cap
					// above the list size takes the whole list. Example: with 5 monsters, a cap of
					// 3 gives 3, while caps of 0 or 7 give 5. Only the first entries are checked,
					// even if later ones are in range.
					attackCount = ((MaxMonstersToAttack == 0 || MaxMonstersToAttack > monsters.length) ? monsters.length : MaxMonstersToAttack);
					GameObject target = null;
					for (int i = 0; i < attackCount; i++)
					{
						GameObject monster = monsters[i] as GameObject;
						if (!(monster != null))
						{
							continue;
						}
						float distance = Vector3.Distance(transform.position, monster.transform.position);
						if (!(distance >= AttackDistance))
						{
							// The first matching monster component takes the damage; a monster
							// with none of these types counts as no hit.
							if ((bool)monster.GetComponent(typeof(monsterControl)))
							{
								((monsterControl)monster.GetComponent(typeof(monsterControl))).setDamage((float)Attack);
								hitAny = true;
							}
							else if ((bool)monster.GetComponent(typeof(PumpkingControl)))
							{
								((PumpkingControl)monster.GetComponent(typeof(PumpkingControl))).SetDamage((float)Attack);
								hitAny = true;
							}
							else if ((bool)monster.GetComponent(typeof(GrayOgreControl)))
							{
								((GrayOgreControl)monster.GetComponent(typeof(GrayOgreControl))).SetDamage((float)Attack);
								hitAny = true;
							}
							else if ((bool)monster.GetComponent(typeof(SandGolemControl)))
							{
								((SandGolemControl)monster.GetComponent(typeof(SandGolemControl))).SetDamage((float)Attack);
								hitAny = true;
							}
							else if ((bool)monster.GetComponent(typeof(IceBearControl)))
							{
								((IceBearControl)monster.GetComponent(typeof(IceBearControl))).SetDamage((float)Attack);
								hitAny = true;
							}
							else if ((bool)monster.GetComponent(typeof(BansheeHealthControl)))
							{
								((BansheeHealthControl)monster.GetComponent(typeof(BansheeHealthControl))).SetDamage((float)Attack);
								hitAny = true;
							}
							// With a cap of 1 at most one entry is checked, so target is set
							// whenever hitAny is true.
							if (MaxMonstersToAttack == 1)
							{
								target = monster;
							}
						}
					}
					// A single-target hit turns toward the target and multi-target hits use the
					// orientation pose. A single-target miss leaves the current pose, while a
					// multi-target miss returns to idle.
					if (MaxMonstersToAttack == 1)
					{
						if (hitAny)
						{
							_summonGrunts.PlaySound(4);
							Vector3 theDirection = target.transform.position - transform.position;
							AttackTowards(theDirection);
						}
					}
					else if (hitAny)
					{
						_summonGrunts.PlaySound(4);
						AttackToDirection();
					}
					else
					{
						IdleToDirection();
					}
				}
				else
				{
					_isAttacking = false;
					IdleToDirection();
				}
			}
		}
		else if (!(_currentTime <= 1f))
		{
			IdleToDirection();
		}
	}

	/// <summary>
	/// Subtracts the damage; at or below zero HP it marks the summon dead, restarts the respawn
	/// clock, stops attacking, starts the death pose, hides the collider and returns false. HP may
	/// go negative, and the icon receives whatever value results. Example: 15 HP and 20 damage
	/// leave -5 and return false.
	/// </summary>
	public virtual bool SetDamage(int damageValue)
	{
		bool result = true;
		_hp -= damageValue;
		if (_hp > 0)
		{
		}
		else
		{
			_respawnTimer = 0f;
			_isDead = true;
			_isAttacking = false;
			result = false;
			DieToDirection();
			if (SummonCollider.activeInHierarchy)
			{
				SummonCollider.SetActive(false);
			}
		}
		((TigerSummonIcon)_summonIcon.GetComponent(typeof(TigerSummonIcon))).SetNewHealthPoints(_hp);
		return result;
	}

	/// <summary>
	/// Moves the summon and its waypoint to the origin and hides the three directional meshes; the
	/// appear mesh is left as it is.
	/// </summary>
	public virtual void ReturnToRespawn()
	{
		transform.position = new Vector3(0, 0, 0);
		_moveTo = new Vector3(0, 0, 0);
		if (SummonMesh1.renderer.enabled)
		{
			SummonMesh1.renderer.enabled = false;
		}
		if (SummonMesh2.renderer.enabled)
		{
			SummonMesh2.renderer.enabled = false;
		}
		if (SummonMesh3.renderer.enabled)
		{
			SummonMesh3.renderer.enabled = false;
		}
	}

	/// <summary>
	/// While this is true, Update stops all other behaviour and shows only mesh 1.
	/// </summary>
	public virtual void ToogleCagedStateTo(bool newState)
	{
		_isCaged = newState;
	}

	/// <summary>
	/// Caged first-appearance setup in place. The destination and labels come from the quadrant
	/// nearest the current transform, HP is refilled, each animation records its mesh's current x
	/// scale as start size, and the appear mesh is hidden. Clearing _justSpawned skips the spawn
	/// effect. Unlike SetStartValues, it does not write HP to the icon.
	/// </summary>
	public virtual void SetCageValues()
	{
		_isCaged = true;
		_moveToFinal = LevelQuadrants.getClosestQuadrant(transform.position);
		_orientation = LevelQuadrants.getOrientation(_moveToFinal);
		_position = LevelQuadrants.getPosition(_moveToFinal);
		_startPosition = _moveToFinal;
		_moveTo = _moveToFinal;
		_destPosition = _position;
		_destOrientation = _orientation;
		_hp = (int)((healthControl)GetComponent(typeof(healthControl))).healthPoints;
		_isDead = false;
		_respawnTimer = 0f;
		_appearAnim = (animationControl)SummonAppearMesh.GetComponent(typeof(animationControl));
		_animation1 = (animationControl)SummonMesh1.GetComponent(typeof(animationControl));
		_animation2 = (animationControl)SummonMesh2.GetComponent(typeof(animationControl));
		_animation3 = (animationControl)SummonMesh3.GetComponent(typeof(animationControl));
		_appearAnim.walkAnimationStart = 40;
		_appearAnim.walkAnimationEnd = 48;
		_animation1.walkAnimationStart = 0;
		_animation1.walkAnimationEnd = 8;
		_animation2.walkAnimationStart = 0;
		_animation2.walkAnimationEnd = 8;
		_animation3.walkAnimationStart = 0;
		_animation3.walkAnimationEnd = 8;
		float startSize = SummonAppearMesh.transform.localScale.x;
		_appearAnim.SetStartSize(startSize);
		_appearAnim.changeMaterial(_animation3.atlas3, 1);
		startSize = SummonMesh1.transform.localScale.x;
		_animation1.SetStartSize(startSize);
		_animation1.changeMaterial(_animation1.atlas1, 1);
		startSize = SummonMesh2.transform.localScale.x;
		_animation2.SetStartSize(startSize);
		_animation2.changeMaterial(_animation2.atlas2, 1);
		startSize = SummonMesh3.transform.localScale.x;
		_animation3.SetStartSize(startSize);
		_animation3.changeMaterial(_animation3.atlas3, 1);
		_appearAnim.animationLoop = 1;
		_animation1.animationLoop = 1;
		_animation2.animationLoop = 1;
		_animation3.animationLoop = 1;
		// Keeps the appear mesh 0.2 below mesh 1 on local z; SetStartValues applies the same
		// offset.
		float z = SummonMesh1.transform.localPosition.z - 0.2f;
		Vector3 localPosition = SummonAppearMesh.transform.localPosition;
		localPosition.z = z;
		SummonAppearMesh.transform.localPosition = localPosition;
		if (SummonAppearMesh.renderer.enabled)
		{
			SummonAppearMesh.renderer.enabled = false;
		}
		if (!SummonMesh1.renderer.enabled)
		{
			SummonMesh1.renderer.enabled = true;
		}
		if (!SummonMesh2.renderer.enabled)
		{
			SummonMesh2.renderer.enabled = true;
		}
		if (!SummonMesh3.renderer.enabled)
		{
			SummonMesh3.renderer.enabled = true;
		}
		if (!SummonCollider.activeInHierarchy)
		{
			SummonCollider.SetActive(true);
		}
		if (SpawnEffect.activeInHierarchy)
		{
			SpawnEffect.SetActive(false);
		}
		if (DieEffect.activeInHierarchy)
		{
			DieEffect.SetActive(false);
		}
		SummonAppearMesh.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		if (SpawnSelection.activeInHierarchy)
		{
			SpawnSelection.SetActive(false);
		}
		if (SelectedSummonLight.activeInHierarchy)
		{
			SelectedSummonLight.SetActive(false);
		}
		_justSpawned = false;
		_wasDead = false;
	}

	/// <summary>
	/// Spawn setup. The object is placed at the origin with labels W and 1, while the waypoint is
	/// the quadrant nearest (-3,0,0); MakeSpawnEffect then snaps it onto that waypoint. HP is
	/// refilled and sent to the icon, mesh scales return to _startSize, and setting _justSpawned
	/// starts the spawn effect. Update calls this again on each respawn, after resetting
	/// _deadTimer.
	/// </summary>
	public virtual void SetStartValues()
	{
		transform.position = new Vector3(0, 0, 0);
		_orientation = "W";
		_position = 1;
		_startPosition = transform.position;
		_moveToFinal = LevelQuadrants.getClosestQuadrant(new Vector3(-3, 0, 0));
		_moveTo = _moveToFinal;
		_destPosition = 1;
		_destOrientation = "W";
		_hp = (int)((healthControl)GetComponent(typeof(healthControl))).healthPoints;
		((TigerSummonIcon)_summonIcon.GetComponent(typeof(TigerSummonIcon))).SetNewHealthPoints(_hp);
		_isDead = false;
		_respawnTimer = 0f;
		_appearAnim = (animationControl)SummonAppearMesh.GetComponent(typeof(animationControl));
		_animation1 = (animationControl)SummonMesh1.GetComponent(typeof(animationControl));
		_animation2 = (animationControl)SummonMesh2.GetComponent(typeof(animationControl));
		_animation3 = (animationControl)SummonMesh3.GetComponent(typeof(animationControl));
		_appearAnim.walkAnimationStart = 40;
		_appearAnim.walkAnimationEnd = 48;
		_animation1.walkAnimationStart = 0;
		_animation1.walkAnimationEnd = 8;
		_animation2.walkAnimationStart = 0;
		_animation2.walkAnimationEnd = 8;
		_animation3.walkAnimationStart = 0;
		_animation3.walkAnimationEnd = 8;
		_appearAnim.changeMaterial(_animation3.atlas3, 1);
		_animation1.changeMaterial(_animation1.atlas1, 1);
		_animation2.changeMaterial(_animation2.atlas2, 1);
		_animation3.changeMaterial(_animation3.atlas3, 1);
		_appearAnim.animationLoop = 1;
		_animation1.animationLoop = 1;
		_animation2.animationLoop = 1;
		_animation3.animationLoop = 1;
		float z = SummonMesh1.transform.localPosition.z - 0.2f;
		Vector3 localPosition = SummonAppearMesh.transform.localPosition;
		localPosition.z = z;
		SummonAppearMesh.transform.localPosition = localPosition;
		if (!SummonAppearMesh.renderer.enabled)
		{
			SummonAppearMesh.renderer.enabled = true;
		}
		if (!SummonMesh1.renderer.enabled)
		{
			SummonMesh1.renderer.enabled = true;
		}
		if (!SummonMesh2.renderer.enabled)
		{
			SummonMesh2.renderer.enabled = true;
		}
		if (!SummonMesh3.renderer.enabled)
		{
			SummonMesh3.renderer.enabled = true;
		}
		if (!SummonCollider.activeInHierarchy)
		{
			SummonCollider.SetActive(true);
		}
		if (SpawnEffect.activeInHierarchy)
		{
			SpawnEffect.SetActive(false);
		}
		if (DieEffect.activeInHierarchy)
		{
			DieEffect.SetActive(false);
		}
		// The appear mesh starts small so MakeSpawnEffect can grow it to _startSize.x.
		SummonAppearMesh.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		if (SpawnSelection.activeInHierarchy)
		{
			SpawnSelection.SetActive(false);
		}
		if (SelectedSummonLight.activeInHierarchy)
		{
			SelectedSummonLight.SetActive(false);
		}
		SummonMesh1.localScale = _startSize;
		SummonMesh2.localScale = _startSize;
		SummonMesh3.localScale = _startSize;
		_justSpawned = true;
		_wasDead = false;
	}

	/// <summary>
	/// Respawns in place without the spawn effect: origin, labels W and 1, full HP, only mesh 3
	/// shown with frames 8–16, and the collider on. It changes neither _justSpawned nor the icon.
	/// </summary>
	public virtual void SetRespawnValues()
	{
		transform.position = new Vector3(0, 0, 0);
		_orientation = "W";
		_position = 1;
		_startPosition = transform.position;
		_moveToFinal = LevelQuadrants.getClosestQuadrant(new Vector3(-3, 0, 0));
		_moveTo = _moveToFinal;
		_destPosition = 1;
		_destOrientation = "W";
		_hp = (int)((healthControl)GetComponent(typeof(healthControl))).healthPoints;
		_isDead = false;
		_respawnTimer = 0f;
		_animation3.walkAnimationStart = 8;
		_animation3.walkAnimationEnd = 16;
		_animation3.animationLoop = 1;
		if (SummonMesh1.renderer.enabled)
		{
			SummonMesh1.renderer.enabled = false;
		}
		if (SummonMesh2.renderer.enabled)
		{
			SummonMesh2.renderer.enabled = false;
		}
		if (!SummonMesh3.renderer.enabled)
		{
			SummonMesh3.renderer.enabled = true;
		}
		if (!SummonCollider.activeInHierarchy)
		{
			SummonCollider.SetActive(true);
		}
	}

	/// <summary>
	/// Called every frame while selected. The first call shows the ring at scale 0.1 along with the
	/// light. The ring then grows by 4 per second until it reaches 1; any overshoot above 1 shrinks
	/// by 1 per second and is clamped to exactly 1. Example: from 0.1, the growth lasts about 0.225
	/// seconds.
	/// </summary>
	public virtual void PlaySelectionAnimation()
	{
		if (!SpawnSelection.activeInHierarchy)
		{
			SpawnSelection.SetActive(true);
			SpawnSelection.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
			if (!SelectedSummonLight.activeInHierarchy)
			{
				SelectedSummonLight.SetActive(true);
			}
		}
		Vector3 localScale = SpawnSelection.transform.localScale;
		float scaleStep = 0f;
		if (!(localScale.x >= 1f))
		{
			scaleStep = Time.deltaTime * 4f;
			SpawnSelection.transform.localScale = new Vector3(localScale.x + scaleStep, localScale.y + scaleStep, localScale.z + scaleStep);
		}
		else if (!(localScale.x <= 1f))
		{
			scaleStep = Time.deltaTime;
			localScale = new Vector3(localScale.x - scaleStep, localScale.y - scaleStep, localScale.z - scaleStep);
			if (!(localScale.x >= 1f))
			{
				localScale = new Vector3(1, 1, 1);
			}
			SpawnSelection.transform.localScale = localScale;
		}
	}

	/// <summary>
	/// Keeps the ObjectsInLevel entry keyed by the nearest quadrant. A position change first moves
	/// the entry under the old orientation, then an orientation change moves it again, so a double
	/// change passes through an intermediate key. While dead, the entry is dropped on every call.
	/// </summary>
	public virtual void UpdateObjectPosition()
	{
		Vector3 closestQuadrant = LevelQuadrants.getClosestQuadrant(transform.position);
		int position = LevelQuadrants.getPosition(closestQuadrant);
		string orientation = LevelQuadrants.getOrientation(closestQuadrant);
		if (!_isDead)
		{
			if (position != _lastPosition)
			{
				ObjectsInLevel.DropObject(gameObject, _lastOrientation, _lastPosition);
				_lastPosition = position;
				ObjectsInLevel.AddObject(gameObject, _lastOrientation, _lastPosition);
			}
			if (orientation != _lastOrientation)
			{
				ObjectsInLevel.DropObject(gameObject, _lastOrientation, _lastPosition);
				_lastOrientation = orientation;
				ObjectsInLevel.AddObject(gameObject, _lastOrientation, _lastPosition);
			}
		}
		else
		{
			ObjectsInLevel.DropObject(gameObject, _lastOrientation, _lastPosition);
		}
	}

	/// <summary>
	/// Spawn effect, called each frame while _justSpawned is set. The first call activates the
	/// effect, hides mesh 1 and plays sound 0, and the summon is held on its waypoint. For 4
	/// seconds the appear mesh grows by _startSize.x per second, turning mesh 1 on at full size,
	/// and then fades by 1 alpha per second. Example: growing from 0.1 to 2 takes 0.95 s, followed
	/// by 1 s of fade and about 2 s of waiting.
	/// </summary>
	public virtual void MakeSpawnEffect()
	{
		if (!SpawnEffect.activeInHierarchy)
		{
			SpawnEffect.SetActive(true);
			if (SummonMesh1.renderer.enabled)
			{
				SummonMesh1.renderer.enabled = false;
			}
			_summonGrunts.PlaySound(0);
		}
		if (transform.position != _moveTo)
		{
			transform.position = _moveTo;
		}
		_spawnTimer += Time.deltaTime;
		if (!(_spawnTimer >= 4f))
		{
			if (!SummonAppearMesh.renderer.enabled)
			{
				SummonAppearMesh.renderer.enabled = true;
				Color color = SummonAppearMesh.renderer.material.color;
				color.a = 1f;
				SummonAppearMesh.renderer.material.color = color;
			}
			if (SummonMesh2.renderer.enabled)
			{
				SummonMesh2.renderer.enabled = false;
			}
			if (SummonMesh3.renderer.enabled)
			{
				SummonMesh3.renderer.enabled = false;
			}
			if (!(SummonAppearMesh.transform.localScale.x >= _startSize.x))
			{
				float grownScale = SummonAppearMesh.transform.localScale.x + Time.deltaTime * _startSize.x;
				// Reaching full size clamps the scale and turns mesh 1 on; the fade begins on the
				// next frame.
				if (!(grownScale < _startSize.x))
				{
					grownScale = _startSize.x;
					SummonMesh1.renderer.enabled = true;
				}
				SummonAppearMesh.transform.localScale = new Vector3(grownScale, grownScale, grownScale);
				return;
			}
			float fadeOutAlpha = SummonAppearMesh.renderer.material.color.a - Time.deltaTime;
			if (fadeOutAlpha >= 0f)
			{
				Color fadeOutColor = SummonAppearMesh.renderer.material.color;
				fadeOutColor.a = fadeOutAlpha;
				SummonAppearMesh.renderer.material.color = fadeOutColor;
				return;
			}
			Color transparentColor = SummonAppearMesh.renderer.material.color;
			transparentColor.a = 0f;
			SummonAppearMesh.renderer.material.color = transparentColor;
		}
		else
		{
			SpawnEffect.SetActive(false);
			SummonAppearMesh.renderer.enabled = false;
			_justSpawned = false;
			_spawnTimer = 0f;
		}
	}

	/// <summary>
	/// Fade-away, run while the respawn timer is between 3 and 6 seconds. The first frame shows the
	/// appear mesh transparent, with a one-frame pose chosen by _orientation from frames 48 to 53,
	/// plus the matching directional mesh. The appear mesh fades in at 1 alpha per second; once
	/// opaque, the directional meshes hide and DieEffect starts, and it then shrinks by
	/// _startSize.x per second down to 0.1. After 2.5 seconds the summon moves to the origin and
	/// both effects hide.
	/// </summary>
	public virtual void AnimateDeadAway()
	{
		_deadTimer += Time.deltaTime;
		if (!(_deadTimer >= 2.5f))
		{
			if (!SummonAppearMesh.renderer.enabled)
			{
				SummonAppearMesh.renderer.enabled = true;
				Color col = SummonAppearMesh.renderer.material.color;
				col.a = 0f;
				SummonAppearMesh.renderer.material.color = col;
				if (_orientation == "N")
				{
					_appearAnim.walkAnimationStart = 52;
					_appearAnim.walkAnimationEnd = 53;
					_appearAnim.changeMaterial(_appearAnim.atlas3, 1);
					if (SummonMesh1.renderer.enabled)
					{
						SummonMesh1.renderer.enabled = false;
					}
					if (SummonMesh2.renderer.enabled)
					{
						SummonMesh2.renderer.enabled = false;
					}
					if (!SummonMesh3.renderer.enabled)
					{
						SummonMesh3.renderer.enabled = true;
					}
				}
				else if (_orientation == "NE")
				{
					_appearAnim.walkAnimationStart = 51;
					_appearAnim.walkAnimationEnd = 52;
					_appearAnim.changeMaterial(_appearAnim.atlas3, -1);
					if (SummonMesh1.renderer.enabled)
					{
						SummonMesh1.renderer.enabled = false;
					}
					if (!SummonMesh2.renderer.enabled)
					{
						SummonMesh2.renderer.enabled = true;
					}
					if (SummonMesh3.renderer.enabled)
					{
						SummonMesh3.renderer.enabled = false;
					}
				}
				else if (_orientation == "E")
				{
					_appearAnim.walkAnimationStart = 50;
					_appearAnim.walkAnimationEnd = 51;
					_appearAnim.changeMaterial(_appearAnim.atlas3, -1);
					if (SummonMesh1.renderer.enabled)
					{
						SummonMesh1.renderer.enabled = false;
					}
					if (!SummonMesh2.renderer.enabled)
					{
						SummonMesh2.renderer.enabled = true;
					}
					if (SummonMesh3.renderer.enabled)
					{
						SummonMesh3.renderer.enabled = false;
					}
				}
				else if (_orientation == "SE")
				{
					_appearAnim.walkAnimationStart = 49;
					_appearAnim.walkAnimationEnd = 50;
					_appearAnim.changeMaterial(_appearAnim.atlas3, -1);
					if (!SummonMesh1.renderer.enabled)
					{
						SummonMesh1.renderer.enabled = true;
					}
					if (SummonMesh2.renderer.enabled)
					{
						SummonMesh2.renderer.enabled = false;
					}
					if (SummonMesh3.renderer.enabled)
					{
						SummonMesh3.renderer.enabled = false;
					}
				}
				else if (_orientation == "S")
				{
					_appearAnim.walkAnimationStart = 48;
					_appearAnim.walkAnimationEnd = 49;
					_appearAnim.changeMaterial(_appearAnim.atlas3, 1);
					if (!SummonMesh1.renderer.enabled)
					{
						SummonMesh1.renderer.enabled = true;
					}
					if (SummonMesh2.renderer.enabled)
					{
						SummonMesh2.renderer.enabled = false;
					}
					if (SummonMesh3.renderer.enabled)
					{
						SummonMesh3.renderer.enabled = false;
					}
				}
				else if (_orientation == "SW")
				{
					_appearAnim.walkAnimationStart = 49;
					_appearAnim.walkAnimationEnd = 50;
					_appearAnim.changeMaterial(_appearAnim.atlas3, 1);
					if (!SummonMesh1.renderer.enabled)
					{
						SummonMesh1.renderer.enabled = true;
					}
					if (SummonMesh2.renderer.enabled)
					{
						SummonMesh2.renderer.enabled = false;
					}
					if (SummonMesh3.renderer.enabled)
					{
						SummonMesh3.renderer.enabled = false;
					}
				}
				else if (_orientation == "W")
				{
					_appearAnim.walkAnimationStart = 50;
					_appearAnim.walkAnimationEnd = 51;
					_appearAnim.changeMaterial(_appearAnim.atlas3, 1);
					if (SummonMesh1.renderer.enabled)
					{
						SummonMesh1.renderer.enabled = false;
					}
					if (!SummonMesh2.renderer.enabled)
					{
						SummonMesh2.renderer.enabled = true;
					}
					if (SummonMesh3.renderer.enabled)
					{
						SummonMesh3.renderer.enabled = false;
					}
				}
				else if (_orientation == "NW")
				{
					_appearAnim.walkAnimationStart = 51;
					_appearAnim.walkAnimationEnd = 52;
					_appearAnim.changeMaterial(_appearAnim.atlas3, 1);
					if (SummonMesh1.renderer.enabled)
					{
						SummonMesh1.renderer.enabled = false;
					}
					if (!SummonMesh2.renderer.enabled)
					{
						SummonMesh2.renderer.enabled = true;
					}
					if (SummonMesh3.renderer.enabled)
					{
						SummonMesh3.renderer.enabled = false;
					}
				}
				_appearAnim.animationLoop = 1;
			}
			if (!(SummonAppearMesh.renderer.material.color.a >= 1))
			{
				float fadeInAlpha = SummonAppearMesh.renderer.material.color.a + Time.deltaTime;
				if (!(fadeInAlpha <= 1))
				{
					Color opaqueColor = SummonAppearMesh.renderer.material.color;
					opaqueColor.a = 1f;
					SummonAppearMesh.renderer.material.color = opaqueColor;
					if (SummonMesh1.renderer.enabled)
					{
						SummonMesh1.renderer.enabled = false;
					}
					if (SummonMesh2.renderer.enabled)
					{
						SummonMesh2.renderer.enabled = false;
					}
					if (SummonMesh3.renderer.enabled)
					{
						SummonMesh3.renderer.enabled = false;
					}
					if (!DieEffect.activeInHierarchy)
					{
						DieEffect.SetActive(true);
					}
				}
				else
				{
					Color fadeInColor = SummonAppearMesh.renderer.material.color;
					fadeInColor.a = fadeInAlpha;
					SummonAppearMesh.renderer.material.color = fadeInColor;
				}
			}
			else
			{
				float shrunkScale = SummonAppearMesh.transform.localScale.x - Time.deltaTime * _startSize.x;
				if (!(shrunkScale >= 0.1f))
				{
					shrunkScale = 0.1f;
				}
				SummonAppearMesh.transform.localScale = new Vector3(shrunkScale, shrunkScale, shrunkScale);
			}
		}
		else
		{
			transform.position = new Vector3(0, 0, 0);
			if (DieEffect.activeInHierarchy)
			{
				DieEffect.SetActive(false);
			}
			if (SummonAppearMesh.renderer.enabled)
			{
				SummonAppearMesh.renderer.enabled = false;
			}
		}
	}

	/// <summary>
	/// Called each frame while standing on the waypoint. When MonsterPosition reports a monster
	/// position in the current orientation (0 meaning none), healing stops and a move to that
	/// position starts. Otherwise idle time builds up until it passes IdleStartHealingTime; healing
	/// then begins and _healTimer restarts for the one-second ticks.
	/// </summary>
	public virtual void SearchAndFollow()
	{
		int closestMonsterPosition = MonsterPosition.getClosestMonsterPosition(_orientation);
		if (closestMonsterPosition != 0)
		{
			_isHealing = false;
			_healTimer = 0f;
			_moveToFinal = LevelQuadrants.getFromQuadrant(_orientation, closestMonsterPosition);
			_destPosition = LevelQuadrants.getPosition(_moveToFinal);
			_destOrientation = LevelQuadrants.getOrientation(_moveToFinal);
			_startPosition = transform.position;
			_animationChanged = false;
			UpdateMovement();
		}
		else if (!_isHealing)
		{
			_healTimer += Time.deltaTime;
			if (!(_healTimer <= IdleStartHealingTime))
			{
				_healTimer = 0f;
				_isHealing = true;
			}
		}
	}

	/// <summary>
	/// Captures the mesh scale before either setup resets the meshes to it, then chooses the caged
	/// or the normal setup. Neither setup plays a sound, which matters because _summonGrunts is
	/// fetched only after them.
	/// </summary>
	public virtual void Start()
	{
		_startSize = SummonMesh1.transform.localScale;
		CheckIfIsFirst();
		if (!_firstAppearence)
		{
			SetStartValues();
		}
		else
		{
			SetCageValues();
		}
		_summonGrunts = (SoundControl)gameObject.GetComponent(typeof(SoundControl));
	}

	/// <summary>
	/// Per-frame state machine. The load phase and the GUI state check gate everything. The caged
	/// state returns before healing. The heal tick runs before the spawn, dead and live branches,
	/// so it also ticks during spawn and death. The ObjectsInLevel refresh runs after whichever
	/// branch was taken.
	/// </summary>
	public virtual void Update()
	{
		// For the first 0.3 seconds nothing else runs, and after 0.15 seconds the directional
		// meshes are hidden on every frame; mesh 1 keeps its animation loop.
		if (!(_loadCounter >= 0.3f))
		{
			_loadCounter += Time.deltaTime;
			if (!(_loadCounter <= 0.15f))
			{
				if (SummonMesh1.renderer.enabled)
				{
					SummonMesh1.renderer.enabled = false;
				}
				if (SummonMesh2.renderer.enabled)
				{
					SummonMesh2.renderer.enabled = false;
				}
				_animation2.animationLoop = 0;
				if (SummonMesh3.renderer.enabled)
				{
					SummonMesh3.renderer.enabled = false;
				}
				_animation3.animationLoop = 0;
			}
			return;
		}
		// All behaviour pauses unless GUIControl.currentState is 1, and none of this class's
		// timers advance meanwhile.
		if (GUIControl.currentState != 1)
		{
			return;
		}
		if (_isCaged)
		{
			if (SummonAppearMesh.renderer.enabled)
			{
				SummonAppearMesh.renderer.enabled = false;
			}
			if (!SummonMesh1.renderer.enabled)
			{
				SummonMesh1.renderer.enabled = true;
			}
			if (SummonMesh2.renderer.enabled)
			{
				SummonMesh2.renderer.enabled = false;
			}
			if (SummonMesh3.renderer.enabled)
			{
				SummonMesh3.renderer.enabled = false;
			}
			return;
		}
		if (_isHealing)
		{
			_healTimer += Time.deltaTime;
			// Applies one heal per second of accumulated time; for example, IdleHealPerSecond 10
			// adds 10 HP about every second, up to the maximum.
			if (!(_healTimer <= 1f))
			{
				_healTimer = 0f;
				HealSummon(IdleHealPerSecond);
			}
		}
		if (_justSpawned)
		{
			MakeSpawnEffect();
		}
		else if (_isDead)
		{
			// On the first dead frame only, all three animations restart their death playback and
			// sound 3 plays.
			if (!_wasDead)
			{
				_wasDead = true;
				_animation1.DieAgain();
				_animation2.DieAgain();
				_animation3.DieAgain();
				_summonGrunts.PlaySound(3);
			}
			_respawnTimer += Time.deltaTime;
			// Window priority: between 3 and 6 seconds the fade-away runs, and outside that window
			// the respawn happens once the timer passes RespawnTime. Example: RespawnTime 2
			// respawns just after 2 seconds and skips the fade, while RespawnTime 4 waits until 6
			// seconds.
			if (!(_respawnTimer <= 3f) && !(_respawnTimer >= 6f))
			{
				AnimateDeadAway();
			}
			else if (!(_respawnTimer <= RespawnTime))
			{
				_deadTimer = 0f;
				SetStartValues();
			}
		}
		else
		{
			_specialAttackTimer += Time.deltaTime;
			// Click handling runs before movement, so a new destination takes effect in the same
			// frame.
			if (Input.GetMouseButtonUp(0))
			{
				CheckClickArea();
			}
			if (transform.position != _moveTo)
			{
				_startAttacking = false;
				MoveToNextPosition();
			}
			else
			{
				// Standing on the waypoint enables searching and attacking below; if no attack is
				// in progress, the idle pose is shown.
				_startAttacking = true;
				if (!_isAttacking)
				{
					IdleToDirection();
				}
			}
			if (_startAttacking)
			{
				SearchAndFollow();
				AttackNearbyMonsters();
			}
			if (_summonSelected)
			{
				PlaySelectionAnimation();
			}
		}
		_updateTimer += Time.deltaTime;
		// Refreshes the ObjectsInLevel registration every half second in the spawn, dead and live
		// states; the caged branch returns before reaching it.
		if (!(_updateTimer <= 0.5f))
		{
			_updateTimer = 0f;
			UpdateObjectPosition();
		}
	}
}
