/*
 * Drives one summoned dragon in a lane-based level: spawn or egg setup, click selection and moves
 * snapped to LevelQuadrants points, directional sprite poses split across two meshes, timed
 * fireball and comet attacks on monsters found through MonsterPosition, idle healing, death and
 * respawn. Update is the only driver. It does nothing unless GUIControl.currentState is 1 and the
 * dragon is uncaged, plays the four-second spawn effect while _justSpawned, and otherwise heals,
 * acts or runs the death timeline, re-registering its lane slot in ObjectsInLevel every half
 * second. Start must run first because it fetches the animationControl components that every pose
 * method writes to.
 */
using UnityEngine;

public class DragonSummonControl : MonoBehaviour
{
    //prefabs to store the attacks
    public GameObject SpawnEffect;
    /// <summary>
    /// Switched on when the fade-in in AnimateDeadAway reaches full alpha, and switched off once
    /// the dead timer passes 2.5 seconds; SpawnEffect plays the same role during MakeSpawnEffect,
    /// where its active state also marks that the spawn has already begun.
    /// </summary>
    public GameObject DieEffect;
    public GameObject Selector; //this one will be seen when the summon is selected
    /// <summary>
    /// Shown for pose choice 1 in the direction methods. The sign of its localScale.x decides which
    /// growth and shrink branch the spawn and death effects take, and its scale is the size the
    /// spawn mesh grows to.
    /// </summary>
    public GameObject DragonMesh1; //dragon in west
    /// <summary>
    /// Shown for pose choice 2; after any of the direction methods picks a pose, only one of the
    /// two walk meshes keeps its renderer enabled.
    /// </summary>
    public GameObject DragonMesh2; //dragon in south
    /// <summary>
    /// Grows from 0.1 up to DragonMesh1's scale and then fades out while spawning; on death it
    /// fades back in and shrinks.
    /// </summary>
    public GameObject DragonSpawnMesh; //the one in charge of spawn dragon
    /// <summary>
    /// Deactivated in SetDamage on death and reactivated in SetRespawnValues; a raycast hit on it,
    /// or on any of the three meshes, toggles selection in ManageClicks.
    /// </summary>
    public GameObject DragonCollider; //finally, the one that you see in the level
    //dragon attacking data
    public DragonGeneralAttack GeneralAttackData;
    /// <summary>
    /// Supplies FireCometDelay, FireCometAttack and the FireComet prefab used by
    /// SpecialAttackFunction.
    /// </summary>
    public DragonSpecialAttack SpecialAttackData;


    //the settings that can be changed in every dragon
    public float Speed;
    /// <summary>
    /// Seconds after death before SetRespawnValues runs. Update uses the first 6 seconds for the
    /// fall and fade, so any value below 6 still respawns at 6: with 4, the 3-to-6 branch keeps
    /// winning until the timer reaches 6, and the respawn branch runs on that frame.
    /// </summary>
    public float RespawnTime;
    /// <summary>
    /// This and BurnTime are handed to weaponControl.SetEffectParticlesFire by both attack kinds;
    /// BurnTime also becomes the weapon's effectTime.
    /// </summary>
    public int BurnDamagePerSecond;
    public float BurnTime;
    public GameObject BurnParticles;
    /// <summary>
    /// Compared with _healTimer, which grows by AttackDelay on each attack check that finds no
    /// monster. With AttackDelay 1 and this set to 5, healing starts on the sixth empty check, when
    /// the timer reaches 6 and first exceeds 5.
    /// </summary>
    public float IdleStartHealingTime;
    /// <summary>
    /// Added through HealSummon once per full second of healing, capped at
    /// healthControl.healthPoints.
    /// </summary>
    public int IdleHealPerSecond;
    public GameObject SelectedSummonLight;
    /// <summary>
    /// Instantiated at the snapped destination each time SetMovement runs; the instance is not kept
    /// in any field.
    /// </summary>
    public GameObject DestinationParticles;    

    //logic properties
    bool _firstAppearance;
    /// <summary>
    /// Flipped by clicks and move orders; while true, Update runs PlaySelectionAnimation every
    /// frame.
    /// </summary>
    bool _summonSelected;
    /// <summary>
    /// Set by SetDamage when hp reaches 0 and cleared by each Set*Values method; switches Update
    /// between acting and the death timeline.
    /// </summary>
    bool _isDead;
    /// <summary>
    /// Makes the death sound and the DieAgain calls run only on the first dead frame of each death.
    /// </summary>
    bool _wasDead;
    /// <summary>
    /// While true, Update runs only MakeSpawnEffect and CanDragonMove reports false;
    /// MakeSpawnEffect clears it after 4 seconds.
    /// </summary>
    bool _justSpawned;
    /// <summary>
    /// While true, Update returns at once, so the dragon neither moves, attacks nor heals.
    /// </summary>
    bool _isCaged;
    /// <summary>
    /// Keeps ManageBehaviour from overwriting the attack pose with the idle pose while standing
    /// still.
    /// </summary>
    bool _isAttacking;
    /// <summary>
    /// True only on frames where the dragon stands exactly on _moveTo; it gates AttackFunction in
    /// Update.
    /// </summary>
    bool _startAttacking;
    /// <summary>
    /// While true, ManageClicks neither toggles selection from clicks on the dragon nor issues
    /// moves; DeactivateIfNotSelected clears it once the dragon is deselected.
    /// </summary>
    bool _selectedFromOutside; //stores if the object was selected from outside
    /// <summary>
    /// Shared by two phases: it times the 4-second spawn effect and, after death, the fall, fade
    /// and respawn schedule. Each phase resets it to 0 when it ends.
    /// </summary>
    float _respawnTimer;
    float _attackTimer;
    /// <summary>
    /// Counts up in Update while alive, including while walking, and is reset only when a comet is
    /// actually launched.
    /// </summary>
    float _specialAttackTimer;
    /// <summary>
    /// Read only by AnimateDeadAway, which splits at 2.5 seconds; reset on respawn so the next
    /// death starts from 0.
    /// </summary>
    float _deadTimer;
    /// <summary>
    /// Throttles UpdateObjectPosition to one call per half second.
    /// </summary>
    float _updateTimer;
    //statistics
    int _hp;
    /// <summary>
    /// Compass label of the current quadrant, one of the eight strings listed in
    /// SpecialAttackFunction, as returned by LevelQuadrants.getOrientation. Idle, death and fade
    /// poses key on it.
    /// </summary>
    string _orientation;
    /// <summary>
    /// Lane position number from LevelQuadrants.getPosition; GeneralAttackFunction looks one step
    /// further, up to 3, when this slot has no monsters.
    /// </summary>
    int _position;
    string _destOrientation;
    int _destPosition;
    /// <summary>
    /// This and _lastPosition name the slot under which the object is currently registered in
    /// ObjectsInLevel; UpdateObjectPosition compares them with the fresh values.
    /// </summary>
    string _lastOrientation;
    int _lastPosition;
    /// <summary>
    /// Origin of the current movement leg; TurnToDirection gets _moveTo minus this, so the chosen
    /// facing stays fixed for the whole leg.
    /// </summary>
    Vector3 _startPosition;
    /// <summary>
    /// Point the dragon walks toward; when it equals the transform position, ManageBehaviour treats
    /// the dragon as arrived and lets it attack.
    /// </summary>
    Vector3 _moveTo;
    Vector3 _moveToFinal;
    /// <summary>
    /// Empty after a move so the idle pose follows _orientation; otherwise it holds the label
    /// AttackTowards recorded, and IdleToDirection keeps facing that attack.
    /// </summary>
    string _justAttackedTo;
    //quantity of monsters to attack
    int MaxMonstersToAttack = 1;
    //other scripts
    animationControl _animation1;
    animationControl _animation2;
    /// <summary>
    /// Drives DragonSpawnMesh during the spawn and fade effects.
    /// </summary>
    animationControl _transition;
    /// <summary>
    /// Sound indices used here: 0 on spawn, 1 on select, 2 on a move order, 3 on death, 4 on a
    /// fireball. Fetched in Start after the value setup, which plays nothing.
    /// </summary>
    SoundControl _dragonGrunts;
    /// <summary>
    /// Receives health updates; it must be set through SetDragonIcon before Start takes the non-egg
    /// path, because SetStartValues reports health to it.
    /// </summary>
    GameObject _summonIcon;
    //healing
    float _healTimer;
    bool _isHealing;
    //for identifing points in the screen/world
    int _screenWidth;
    int _screenHeight;
    int _sceneWidth;
    int _sceneHeight;

    //the function that handle the damage receive in this object
    public virtual bool SetDamage(int damageValue)
    {
        // Returns false whenever this hit leaves hp at or below zero, including further hits after
        // death. For example, hp 30 and damage 50 clamp hp to 0, set the dead state, hide the
        // collider and return false; damage 10 leaves hp 20 and returns true.
        bool returnValue = true;
        this._hp = this._hp - damageValue;
        if (this._hp <= 0)
        {            
            this._hp = 0;
            // Zeroing the respawn timer starts the death timeline that Update runs from the next
            // frame.
            this._respawnTimer = 0;
            this._isDead = true;
            this._isAttacking = false;
            returnValue = false;
            // Death frames are chosen from _orientation before Update's first dead frame calls
            // DieAgain on both meshes.
            this.DieToDirection();
            // With the collider off, clicks pass through, so the dead dragon cannot be selected.
            if (this.DragonCollider.activeInHierarchy)
                this.DragonCollider.SetActive(false);
        }
        // The icon is told the new hp on every hit, lethal or not.
        this._summonIcon.GetComponent<DragonSummonIcon>().SetNewHealthPoints(this._hp);
        return returnValue;
    }

    public virtual bool ToogleSelection(bool newValue)
    {
        // Flips the flag whatever newValue is; newValue only records whether the selection came
        // from outside, which later stops ManageClicks from acting on this dragon.
        this._summonSelected = !this._summonSelected;
        if(_summonSelected)
            _dragonGrunts.PlaySound(1);
        _selectedFromOutside = newValue;
        return this._summonSelected;
    }

    public virtual void DeactivateIfNotSelected()
    {
        // Hides the selector ring and light and ends any outside selection, but only once the
        // dragon is deselected; a selected dragon keeps its visuals.
        if (!this._summonSelected)
        {
            if (this.Selector.activeInHierarchy)
                this.Selector.SetActive(false);
            if (this.SelectedSummonLight.activeInHierarchy)
                this.SelectedSummonLight.SetActive(false);
            this._selectedFromOutside = false;
        }        
    }

    public virtual void SetDragonIcon(GameObject theIcon)
    {
        this._summonIcon = theIcon;
    }

    public virtual void SetMoveToMousePosition()
    {
        // Same steps as a click-issued move in ManageClicks: set the destination from the mouse,
        // flip selection (which normally deselects), clear the attack facing so the idle pose
        // follows _orientation, and play sound 2.
        this.SetMovement();
        this._summonSelected = !this._summonSelected;
        this._justAttackedTo = string.Empty;
        this._dragonGrunts.PlaySound(2);
    }

    public virtual void ToogleCagedStateTo(bool newState)
    {
        this._isCaged = newState;
    }
    public virtual bool CheckIfCaged()
    {
        return this._isCaged;
    }

    public virtual void HealSummon(int healValue)
    {
        // Caps at the healthControl maximum: with hp 90, heal 20 and a maximum of 100, hp becomes
        // 100 rather than 110.
        int currentHp = this._hp + healValue;
        if (currentHp > this.GetComponent<healthControl>().healthPoints)
            currentHp = (int)this.GetComponent<healthControl>().healthPoints;
        this._hp = currentHp;
        // The icon is refreshed on every heal tick, even when hp was already at the cap.
        this._summonIcon.GetComponent<DragonSummonIcon>().SetNewHealthPoints(this._hp);
    }
    
    public virtual bool CanDragonMove()
    {
        return !this._justSpawned; //if is not spawning is now allowed to move
    }
    public virtual bool ClickedInIcon()
    {
        // Lets ManageClicks skip issuing a move when the click landed on this dragon's icon.
        return this._summonIcon.GetComponent<DragonSummonIcon>().CheckIfClickedIcon();
    }

    /// <summary>
    /// Turns the current mouse position into a destination snapped to the nearest level quadrant,
    /// then starts the leg at once through UpdateMovement.
    /// </summary>
    public virtual void SetMovement()
    {
        //convert from normal coordenates to game coordenates
        Vector3 movePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        //from the game coordenates move the play to the closes quadrant in the game
        this._moveToFinal = LevelQuadrants.getClosestQuadrant(movePosition);
        // Marks the snapped destination, not the raw click point, with a particle effect.
        GameObject particles = (GameObject)Instantiate(DestinationParticles, this._moveToFinal, this.DestinationParticles.transform.rotation);
        
        //assign the next position
        this._destPosition = LevelQuadrants.getPosition(this._moveToFinal);
        this._destOrientation = LevelQuadrants.getOrientation(this._moveToFinal);
        this._startPosition = this.transform.position;
        // Copies the final target into _moveTo, so ManageBehaviour sees a mismatch and starts
        // walking on its next call.
        this.UpdateMovement();        
    }

    public virtual void UpdateMovement()
    {
        // Each move is one straight leg. When called on arrival from MoveToNextPosition, _moveTo
        // already equals the position, so the leg start simply catches up and ManageBehaviour
        // switches to idle and attack.
        this._moveTo = this._moveToFinal;
        this._startPosition = this.transform.position;
    }

    public virtual void MoveToNextPosition()
    {
        // The facing vector is measured from the leg start, not from the current position, so it
        // does not change as the dragon approaches.
        Vector3 moveOrientation = this._moveTo - this._startPosition;
        this.TurnToDirection(moveOrientation);
        // MoveTowards does not overshoot, so the exact equality test below succeeds on the arrival
        // frame. Each frame moves Speed times deltaTime; Speed 2 at 60 frames per second moves
        // about 0.033 units.
        this.transform.position = Vector3.MoveTowards(this.transform.position, this._moveTo, Time.deltaTime * this.Speed);

        if (this.transform.position == this._moveTo)
            this.UpdateMovement();
    }


    public virtual void TurnToDirection(Vector3 theDirection)
    {        
        // Splits by the signs of x and y into four quadrants; within each, |x| is compared with
        // 0.3 times |y| (0.25 in the last quadrant's first test) to pick a near-vertical,
        // near-horizontal or diagonal pose from walk frames 0 to 8. The four sign tests cover
        // every non-NaN vector, so a pose is always picked; a zero vector falls to the third
        // branch of the first quadrant.
        int _animationToShow = 0;
        if(theDirection.x >= 0 && theDirection.y >= 0)
        {
            //first, check if it's south
            if(theDirection.x < (theDirection.y * 0.3f))
            {
                _animationToShow = 2;
                this._animation2.walkAnimationStart = 0;
                this._animation2.walkAnimationEnd = 8;
                _animation2.changeMaterial(_animation2.atlas2, 1);

            }
            else if ((theDirection.x * 0.3f) > theDirection.y)
            { //then west?
                _animationToShow = 1;
                this._animation1.walkAnimationStart = 0;
                this._animation1.walkAnimationEnd = 8;
                _animation1.changeMaterial(_animation1.atlas1, -1);
            }
            else
            {//if its not any of those, then is southwest
                _animationToShow = 2;
                this._animation2.walkAnimationStart = 0;
                this._animation2.walkAnimationEnd = 8;
                _animation2.changeMaterial(_animation2.atlas2, -1);
            }
        }
        //check for the second cuadrant
        else if(theDirection.x >= 0 && theDirection.y <= 0)
        {
            // Here y is not positive, so it is negated before comparing: direction (1, -5) gives 1
            // < 1.5 and takes this first branch.
            if(theDirection.x < (theDirection.y * -0.3f))
            {//first, check if it is noets
                _animationToShow = 1;
                this._animation1.walkAnimationStart = 0;
                this._animation1.walkAnimationEnd = 8;
                _animation1.changeMaterial(_animation1.atlas1, -1);
            }
            else if ((theDirection.x * 0.3f) > (theDirection.y * -1))
            {//then check for east                
                _animationToShow = 1;
                this._animation1.walkAnimationStart = 0;
                this._animation1.walkAnimationEnd = 8;
                _animation1.changeMaterial(_animation1.atlas1, -1);
            }
            else
            {//if not, allow for the northeast
                _animationToShow = 1;

                    this._animation1.walkAnimationStart = 0;
                    this._animation1.walkAnimationEnd = 8;
                    _animation1.changeMaterial(_animation1.atlas1, -1);

                
            }
        }
        //check for the third cuadrant
        else if(theDirection.x <= 0 && theDirection.y <= 0)
        {
            if(theDirection.x * -1 < (theDirection.y * -0.3f))
            {//first, check if it is west
                _animationToShow = 1;

                    this._animation1.walkAnimationStart = 0;
                    this._animation1.walkAnimationEnd = 8;
                    _animation1.changeMaterial(_animation1.atlas1, -1);

               
            }
            else if ((theDirection.x * -0.3f) > (theDirection.y * -1))
            {//then check for north                
                _animationToShow = 1;                   
                    this._animation1.walkAnimationStart = 0;
                    this._animation1.walkAnimationEnd = 8;
                    _animation1.changeMaterial(_animation1.atlas1, 1);

            }
            else
            {//if not, allow for the northwest
                _animationToShow = 1;

                    this._animation1.walkAnimationStart = 0;
                    this._animation1.walkAnimationEnd = 8;
                    _animation1.changeMaterial(_animation1.atlas1, 1);

            }
        }
        //finally, the last cuadrant to check
        else if (theDirection.x <= 0 && theDirection.y >= 0)
        {
            if (theDirection.x * -1 < (theDirection.y * 0.25f))
            {//first, check if it is south
                _animationToShow = 2;
                    this._animation2.walkAnimationStart = 0;
                    this._animation2.walkAnimationEnd = 8;
                    _animation2.changeMaterial(_animation2.atlas2, 1);
                
            }
            else if ((theDirection.x * -0.3f) > theDirection.y)
            {//then check for west
                _animationToShow = 1;

                    this._animation1.walkAnimationStart = 0;
                    this._animation1.walkAnimationEnd = 8;
                    _animation1.changeMaterial(_animation1.atlas1, 1);
               
            }
            else
            {//if not, return the southeast
                _animationToShow = 2;
                    this._animation2.walkAnimationStart = 0;
                    this._animation2.walkAnimationEnd = 8;
                    _animation2.changeMaterial(_animation2.atlas2, 1);
                
            }
        }
        // Shows only the mesh for the chosen pose and gives it animationLoop 1, setting the other
        // mesh to 0, so exactly one walk sprite is visible and animating.
        if (_animationToShow == 1)
        {
            if (!this.DragonMesh1.renderer.enabled)
                this.DragonMesh1.renderer.enabled = true;
            if (this.DragonMesh2.renderer.enabled)
                this.DragonMesh2.renderer.enabled = false;
            this._animation1.animationLoop = 1;
            this._animation2.animationLoop = 0;
        }
        else if (_animationToShow == 2)
        {
            if (this.DragonMesh1.renderer.enabled)
                this.DragonMesh1.renderer.enabled = false;
            if (!this.DragonMesh2.renderer.enabled)
                this.DragonMesh2.renderer.enabled = true;
            this._animation1.animationLoop = 0;
            this._animation2.animationLoop = 1;
        }
    }

    public virtual void IdleToDirection()
    {
        // Idle frames 24 to 32. With no recorded attack, the pose follows the quadrant label;
        // otherwise it follows the label AttackTowards wrote. A label outside the eight listed
        // leaves the choice at 0, and the meshes stay as they were.
        int _animationToShow = 0;
        //if the dragon is not attacking
        if (this._justAttackedTo == string.Empty)
        {
            if(this._orientation == "N")
            {
                _animationToShow = 2;
                this._animation2.walkAnimationStart = 24;
                this._animation2.walkAnimationEnd = 32;
                _animation2.changeMaterial(_animation2.atlas2, 1);
            }
            else if(this._orientation == "NE")
            {
                _animationToShow = 2;
                this._animation2.walkAnimationStart = 24;
                this._animation2.walkAnimationEnd = 32;
                _animation2.changeMaterial(_animation2.atlas2, -1);
            }
            else if(this._orientation == "E")
            {
                _animationToShow = 1;
                this._animation1.walkAnimationStart = 24;
                this._animation1.walkAnimationEnd = 32;
                _animation1.changeMaterial(_animation1.atlas1, -1);
            }
            else if(this._orientation == "SE")
            {
                _animationToShow = 1;
                this._animation1.walkAnimationStart = 24;
                this._animation1.walkAnimationEnd = 32;
                _animation1.changeMaterial(_animation1.atlas1, -1);
            }
            else if(this._orientation == "S")
            {
                _animationToShow = 1;
                    this._animation1.walkAnimationStart = 24;
                    this._animation1.walkAnimationEnd = 32;
                    _animation1.changeMaterial(_animation1.atlas1, -1);
            }
            else if(this._orientation == "SW")
            {
                _animationToShow = 1;
                this._animation1.walkAnimationStart = 24;
                this._animation1.walkAnimationEnd = 32;
                _animation1.changeMaterial(_animation1.atlas1, 1);
            }
            else if(this._orientation == "W")
            {
                _animationToShow = 1;
                this._animation1.walkAnimationStart = 24;
                this._animation1.walkAnimationEnd = 32;
                _animation1.changeMaterial(_animation1.atlas1, 1);
            }
            else if(this._orientation == "NW")
            {
                _animationToShow = 2;
                this._animation2.walkAnimationStart = 24;
                this._animation2.walkAnimationEnd = 32;
                _animation2.changeMaterial(_animation2.atlas2, 1);
            }
        }
        else // play as the dragon has just attaked the monster
        {
            if(this._justAttackedTo == "S")
            {
                _animationToShow = 2;
                this._animation2.walkAnimationStart = 24;
                this._animation2.walkAnimationEnd = 32;
                _animation2.changeMaterial(_animation2.atlas2, 1);
            }
            else if(this._justAttackedTo == "SW")
            {
                _animationToShow = 2;
                this._animation2.walkAnimationStart = 24;
                this._animation2.walkAnimationEnd = 32;
                _animation2.changeMaterial(_animation2.atlas2, -1);
            }
            else if(this._justAttackedTo == "W")
            {
                _animationToShow = 1;
                this._animation1.walkAnimationStart = 24;
                this._animation1.walkAnimationEnd = 32;
                _animation1.changeMaterial(_animation1.atlas1, -1);
            }
            else if(this._justAttackedTo == "NW")
            {
                _animationToShow = 1;
                this._animation1.walkAnimationStart = 24;
                this._animation1.walkAnimationEnd = 32;
                _animation1.changeMaterial(_animation1.atlas1, -1);
            }
            else if(this._justAttackedTo == "N")
            {
                _animationToShow = 1;
                    this._animation1.walkAnimationStart = 24;
                    this._animation1.walkAnimationEnd = 32;
                    _animation1.changeMaterial(_animation1.atlas1, -1);
            }
            else if(this._justAttackedTo == "NE")
            {
                _animationToShow = 1;
                this._animation1.walkAnimationStart = 24;
                this._animation1.walkAnimationEnd = 32;
                _animation1.changeMaterial(_animation1.atlas1, 1);
            }
            else if(this._justAttackedTo == "E")
            {
                _animationToShow = 1;
                this._animation1.walkAnimationStart = 24;
                this._animation1.walkAnimationEnd = 32;
                _animation1.changeMaterial(_animation1.atlas1, 1);
            }
            else if(this._justAttackedTo == "SE")
            {
                _animationToShow = 2;
                this._animation2.walkAnimationStart = 24;
                this._animation2.walkAnimationEnd = 32;
                _animation2.changeMaterial(_animation2.atlas2, 1);
            }
        }
        
        // Same visibility switch as TurnToDirection: exactly one walk mesh is shown and looping.
        if (_animationToShow == 1)
        {
            if (!this.DragonMesh1.renderer.enabled)
                this.DragonMesh1.renderer.enabled = true;
            if (this.DragonMesh2.renderer.enabled)
                this.DragonMesh2.renderer.enabled = false;
            this._animation1.animationLoop = 1;
            this._animation2.animationLoop = 0;
        }
        else if (_animationToShow == 2)
        {
            if (this.DragonMesh1.renderer.enabled)
                this.DragonMesh1.renderer.enabled = false;
            if (!this.DragonMesh2.renderer.enabled)
                this.DragonMesh2.renderer.enabled = true;
            this._animation1.animationLoop = 0;
            this._animation2.animationLoop = 1;
        }
    }

    public virtual void DieToDirection()
    {
        // Picks die frames 16 to 24 on one of the two meshes from the current quadrant label; the
        // chosen mesh gets animationLoop 3, the value used only for dying here.
        int _animationToShow=0;
        if (this._orientation == "S")
        {
            _animationToShow = 1;
            this._animation1.dieAnimationStart = 16;
            this._animation1.dieAnimationEnd = 24;
            _animation1.changeMaterial(_animation1.atlas1, -1);
        }
        else if (this._orientation == "SW")
        {
            _animationToShow = 1;
            this._animation1.dieAnimationStart = 16;
            this._animation1.dieAnimationEnd = 24;
            _animation1.changeMaterial(_animation1.atlas1, 1);
        }
        else if (this._orientation == "W")
        {
            _animationToShow = 1;
            this._animation1.dieAnimationStart = 16;
            this._animation1.dieAnimationEnd = 24;
            _animation1.changeMaterial(_animation1.atlas1, 1);
        }
        else if (this._orientation == "NW")
        {
            _animationToShow = 2;
            this._animation2.dieAnimationStart = 16;
            this._animation2.dieAnimationEnd = 24;
            _animation2.changeMaterial(_animation2.atlas2, 1);
        }
        else if (this._orientation == "N")
        {
            _animationToShow = 2;
            this._animation2.dieAnimationStart = 16;
            this._animation2.dieAnimationEnd = 24;
            _animation2.changeMaterial(_animation2.atlas2, 1);
        }
        else if (this._orientation == "NE")
        {
            _animationToShow = 2;
            this._animation2.dieAnimationStart = 16;
            this._animation2.dieAnimationEnd = 24;
            _animation2.changeMaterial(_animation2.atlas2, -1);
        }
        else if (this._orientation == "E")
        {
            _animationToShow = 1;
            this._animation1.dieAnimationStart = 16;
            this._animation1.dieAnimationEnd = 24;
            _animation1.changeMaterial(_animation1.atlas1, -1);
        }
        else if (this._orientation == "SE")
        {
            _animationToShow = 1;
            this._animation1.dieAnimationStart = 16;
            this._animation1.dieAnimationEnd = 24;
            _animation1.changeMaterial(_animation1.atlas1, -1);
        }        

        // An unknown label leaves both meshes untouched, so no death animation starts.
        if (_animationToShow == 1)
        {
            if (!this.DragonMesh1.renderer.enabled)
                this.DragonMesh1.renderer.enabled = true;
            if (this.DragonMesh2.renderer.enabled)
                this.DragonMesh2.renderer.enabled = false;
            this._animation1.animationLoop = 3;
            this._animation2.animationLoop = 0;
        }
        else if (_animationToShow == 2)
        {
            if (this.DragonMesh1.renderer.enabled)
                this.DragonMesh1.renderer.enabled = false;
            if (!this.DragonMesh2.renderer.enabled)
                this.DragonMesh2.renderer.enabled = true;
            this._animation1.animationLoop = 0;
            this._animation2.animationLoop = 3;
        }
    }

    public virtual void AttackTowards(Vector3 theDirection)
    {
        // Uses the same quadrant and ratio tests as TurnToDirection, but with attack frames 8 to
        // 16, and records a label in _justAttackedTo that IdleToDirection keys on afterwards.
        int _animationToShow = 0;
        if (theDirection.x >= 0 && theDirection.y >= 0)
        {
            //first, check if it's south
            if (theDirection.x < (theDirection.y * 0.3f))
            {
                _animationToShow = 2;               
                this._justAttackedTo = "S";
                    this._animation2.walkAnimationStart = 8;
                    this._animation2.walkAnimationEnd = 16;
                    _animation2.changeMaterial(_animation2.atlas2, 1);

            }
            else if ((theDirection.x * 0.3f) > theDirection.y)
            { //then west?
                _animationToShow = 1;
                    this._animation1.walkAnimationStart = 8;
                    this._animation1.walkAnimationEnd = 16;
                    _animation1.changeMaterial(_animation1.atlas1, -1);

                this._justAttackedTo = "W";
            }
            else
            {//if its not any of those, then is southwest
                _animationToShow = 2;
                    this._animation2.walkAnimationStart = 8;
                    this._animation2.walkAnimationEnd = 16;
                    _animation2.changeMaterial(_animation2.atlas2, -1);
                
                this._justAttackedTo = "SW";
            }
        }
        //check for the second cuadrant
        else if (theDirection.x >= 0 && theDirection.y <= 0)
        {
            // Example: a monster offset of (-4, -1) skips this quadrant and falls into the third
            // one, where 4 times 0.3 = 1.2 exceeds 1, so the label "E" and mesh 1 are chosen.
            if (theDirection.x < (theDirection.y * -0.3f))
            {//first, check if it is noets
                _animationToShow = 1;
                this._justAttackedTo = "N";
                    this._animation1.walkAnimationStart = 8;
                    this._animation1.walkAnimationEnd = 16;
                    _animation1.changeMaterial(_animation1.atlas1, -1);

                
            }
            else if ((theDirection.x * 0.3f) > (theDirection.y * -1))
            {//then check for east                
                _animationToShow = 1;
                this._justAttackedTo = "W";
                    this._animation1.walkAnimationStart = 8;
                    this._animation1.walkAnimationEnd = 16;
                    _animation1.changeMaterial(_animation1.atlas1, -1);
                
            }
            else
            {//if not, allow for the northeast
                _animationToShow = 1;
                this._justAttackedTo = "NW";
                    this._animation1.walkAnimationStart = 8;
                    this._animation1.walkAnimationEnd = 16;
                    _animation1.changeMaterial(_animation1.atlas1, -1);
                
            }
        }
        //check for the third cuadrant
        else if (theDirection.x <= 0 && theDirection.y <= 0)
        {
            if (theDirection.x * -1 < (theDirection.y * -0.3f))
            {//first, check if it is west
                _animationToShow = 1;
                this._justAttackedTo = "N";

                    this._animation1.walkAnimationStart = 8;
                    this._animation1.walkAnimationEnd = 16;
                    _animation1.changeMaterial(_animation1.atlas1, -1);

                
            }
            else if ((theDirection.x * -0.3f) > (theDirection.y * -1))
            {//then check for north                
                _animationToShow = 1;
                this._justAttackedTo = "E";
                    this._animation1.walkAnimationStart = 8;
                    this._animation1.walkAnimationEnd = 16;
                    _animation1.changeMaterial(_animation1.atlas1, 1);

            }
            else
            {//if not, allow for the northwest
                _animationToShow = 1;
                this._justAttackedTo = "NE";
                    this._animation1.walkAnimationStart = 8;
                    this._animation1.walkAnimationEnd = 16;
                    _animation1.changeMaterial(_animation1.atlas1, 1);
                
            }
        }
        //finally, the last cuadrant to check
        else if (theDirection.x <= 0 && theDirection.y >= 0)
        {
            if (theDirection.x * -1 < (theDirection.y * 0.25f))
            {//first, check if it is south
                _animationToShow = 2;
                this._justAttackedTo = "S";
                    this._animation2.walkAnimationStart = 8;
                    this._animation2.walkAnimationEnd = 16;
                    _animation2.changeMaterial(_animation2.atlas2, 1);
                
            }
            else if ((theDirection.x * -0.3f) > theDirection.y)
            {//then check for west
                _animationToShow = 1;
                this._justAttackedTo = "E";

                    this._animation1.walkAnimationStart = 8;
                    this._animation1.walkAnimationEnd = 16;
                    _animation1.changeMaterial(_animation1.atlas1, 1);
                
            }
            else
            {//if not, return the southeast
                _animationToShow = 2;
                this._justAttackedTo = "SE";
                    this._animation2.walkAnimationStart = 8;
                    this._animation2.walkAnimationEnd = 16;
                    _animation2.changeMaterial(_animation2.atlas2, 1);
                
            }
        }
        // Attack poses loop with animationLoop 1, the same value as walking; only the frame range
        // differs.
        if (_animationToShow == 1)
        {
            if (!this.DragonMesh1.renderer.enabled)
                this.DragonMesh1.renderer.enabled = true;
            if (this.DragonMesh2.renderer.enabled)
                this.DragonMesh2.renderer.enabled = false;
            this._animation1.animationLoop = 1;
            this._animation2.animationLoop = 0;
        }
        else if (_animationToShow == 2)
        {
            if (this.DragonMesh1.renderer.enabled)
                this.DragonMesh1.renderer.enabled = false;
            if (!this.DragonMesh2.renderer.enabled)
                this.DragonMesh2.renderer.enabled = true;
            this._animation1.animationLoop = 0;
            this._animation2.animationLoop = 1;
        }
        
    }

    /// <summary>
    /// Runs during seconds 3 to 6 of death. During the first 2.5 seconds of _deadTimer the spawn
    /// mesh fades in over the dragon, which is then hidden and replaced by DieEffect, and the mesh
    /// shrinks; after that the whole object jumps to the origin and the effects are hidden.
    /// </summary>
    public virtual void AnimateDeadAway()
    {
        this._deadTimer = this._deadTimer + Time.deltaTime;
        if (_deadTimer < 2.5f)
        {
            //animate the walk away
            if (!DragonSpawnMesh.renderer.enabled)
            {//prepare magic alpha effect
                // One-time setup, detected by the spawn mesh renderer still being off. N, NE and
                // NW use frames 56 to 57 of the second atlas; the other labels use 48 to 49.
                if (this._orientation == "N")
                {
                    this._transition.walkAnimationStart = 56;
                    this._transition.walkAnimationEnd = 57;
                    _transition.changeMaterial(_transition.atlas2, 1);
                }
                else if (this._orientation == "NE")
                {
                    this._transition.walkAnimationStart = 56;
                    this._transition.walkAnimationEnd = 57;
                    _transition.changeMaterial(_transition.atlas2, -1);
                }
                else if (this._orientation == "E")
                {
                    this._transition.walkAnimationStart = 48;
                    this._transition.walkAnimationEnd = 49;
                    _transition.changeMaterial(_transition.atlas2, -1);
                }
                else if (this._orientation == "SE")
                {
                    this._transition.walkAnimationStart = 48;
                    this._transition.walkAnimationEnd = 49;
                    _transition.changeMaterial(_transition.atlas2, -1);
                }
                else if (this._orientation == "S")
                {
                    this._transition.walkAnimationStart = 48;
                    this._transition.walkAnimationEnd = 49;
                    _transition.changeMaterial(_transition.atlas2, -1);
                }
                else if (this._orientation == "SW")
                {
                    this._transition.walkAnimationStart = 48;
                    this._transition.walkAnimationEnd = 49;
                    _transition.changeMaterial(_transition.atlas2, 1);
                }
                else if (this._orientation == "W")
                {
                    this._transition.walkAnimationStart = 48;
                    this._transition.walkAnimationEnd = 49;
                    _transition.changeMaterial(_transition.atlas2, 1);
                }
                else if (this._orientation == "NW")
                {
                    this._transition.walkAnimationStart = 56;
                    this._transition.walkAnimationEnd = 57;
                    _transition.changeMaterial(_transition.atlas2, 1);
                }
                if (!DragonSpawnMesh.renderer.enabled)
                    DragonSpawnMesh.renderer.enabled = true;

                //set the color alpha
                int colorAlpha = 0;
                // Alpha starts at 0, so the fade below brings the spawn mesh in gradually.
                Color newColor = DragonSpawnMesh.renderer.material.color;
                newColor.a = colorAlpha;
                DragonSpawnMesh.renderer.material.color = newColor;
                _transition.animationLoop = 1; //start by first time
                //set the magic scale
                float scaleMagic = DragonMesh1.transform.localScale.x;
                // Copies DragonMesh1's scale one axis at a time, so the spawn mesh matches both
                // its size and its facing sign.
                Vector3 newScale = DragonSpawnMesh.transform.localScale;
                newScale.x = scaleMagic;
                DragonSpawnMesh.transform.localScale = newScale;
                scaleMagic = DragonMesh1.transform.localScale.y;
                newScale = DragonSpawnMesh.transform.localScale;
                newScale.y = scaleMagic;
                DragonSpawnMesh.transform.localScale = newScale;
                scaleMagic = DragonMesh1.transform.localScale.z;
                newScale = DragonSpawnMesh.transform.localScale;
                newScale.z = scaleMagic;
                DragonSpawnMesh.transform.localScale = newScale;

            }
            // Alpha rises by deltaTime each frame, so the fade takes about one second to reach 1.
            if (DragonSpawnMesh.renderer.material.color.a < 1)
            {
                float colorAlpha = DragonSpawnMesh.renderer.material.color.a + Time.deltaTime;
                if (colorAlpha > 1)
                {
                    // On the frame alpha hits 1, both walk meshes are hidden and DieEffect starts;
                    // after that the shrink branch runs.
                    colorAlpha = 1;
                    Color newColor = DragonSpawnMesh.renderer.material.color;
                    newColor.a = colorAlpha;
                    DragonSpawnMesh.renderer.material.color = newColor;
                    if (DragonMesh1.renderer.enabled)
                        DragonMesh1.renderer.enabled = false;
                    if (DragonMesh2.renderer.enabled)
                        DragonMesh2.renderer.enabled = false;
                    if (!DieEffect.activeInHierarchy)
                        DieEffect.SetActive(true);
                }
                else
                {
                    Color newColor = DragonSpawnMesh.renderer.material.color;
                    newColor.a = colorAlpha;
                    DragonSpawnMesh.renderer.material.color = newColor;
                }
            }
            else
            {
                //modify the scale (if mini)                
                float scaleMagic = 0;
                //check if looking right
                if (DragonSpawnMesh.transform.localScale.x > 0)
                {
                    // Shrinks by |DragonMesh1 scale x| per second with a floor of 0.1. From scale
                    // 2 this takes about 0.95 seconds; the new scale is uniform, so y and z follow
                    // x.
                    if (DragonSpawnMesh.transform.localScale.x > 0)
                    {
                        scaleMagic = Time.deltaTime * DragonMesh1.transform.localScale.x;
                        if (scaleMagic < 0)
                            scaleMagic = scaleMagic * -1;
                        scaleMagic = DragonSpawnMesh.transform.localScale.x - scaleMagic;
                        if (scaleMagic < 0.1f)
                            scaleMagic = 0.1f;
                        DragonSpawnMesh.transform.localScale = new Vector3(scaleMagic, scaleMagic, scaleMagic);
                    }
                }
                else
                {
                    // Mirrored case: x rises toward -0.1 from below while y and z keep the
                    // matching positive magnitude.
                    if (DragonSpawnMesh.transform.localScale.x < 0)
                    {
                        scaleMagic = Time.deltaTime * DragonMesh1.transform.localScale.x;
                        if (scaleMagic < 0)
                            scaleMagic = scaleMagic * -1;
                        scaleMagic = DragonSpawnMesh.transform.localScale.x + scaleMagic;
                        if (scaleMagic > -0.1f)
                            scaleMagic = -0.1f;
                        DragonSpawnMesh.transform.localScale = new Vector3(scaleMagic, scaleMagic *- 1, scaleMagic * -1);
                    }
                }

                
            }
        }
        //after 2.5 seconds, make the object to disappear
        else
        {
            // Reached once _deadTimer passes 2.5, which is about 5.5 seconds into death because
            // the timer only counts from second 3.
            this.transform.position = new Vector3(0, 0, 0);
            if (DieEffect.activeInHierarchy)
                DieEffect.SetActive(false);
            if (DragonSpawnMesh.renderer.enabled)
                DragonSpawnMesh.renderer.enabled = false;
        }
    }

    public virtual void MakeRoarAnimation()
    {
        // Walk frames 48 to 56 on mesh 1 form the roar used when a comet is launched;
        // SetStartValues starts mesh 1 on the same range.
        this._animation1.walkAnimationStart = 48;
        this._animation1.walkAnimationEnd = 56;
        _animation1.changeMaterial(_animation1.atlas1, 1);
        if (!this.DragonMesh1.renderer.enabled)
            this.DragonMesh1.renderer.enabled = true;
        if (this.DragonMesh2.renderer.enabled)
            this.DragonMesh2.renderer.enabled = false;
        this._animation1.animationLoop = 1;
        this._animation2.animationLoop = 0;
    }

    public virtual void SetStartValues()
    {
        // Normal (non-egg) setup: hp from healthControl, spawn target near (-3, 0, 0), all
        // renderers hidden and meshes lifted, with _justSpawned set so Update runs MakeSpawnEffect
        // next.
        this.transform.position = new Vector3(0, 0, 0); //set on 0 cause since is in the scene, no need for calculate build points (means, game start calculations)
        //create the values for spawn position        
        this._orientation = "W";
        this._position = 1;
        this._startPosition = this.transform.position; //set the actual position
        // The root stays at the origin here; MakeSpawnEffect snaps it onto this target on its
        // first frame.
        this._moveToFinal = LevelQuadrants.getClosestQuadrant(new Vector3(-3, 0, 0)); //set the spawn point
        this._moveTo = this._moveToFinal;

        //test values to valid changes
        this._destPosition = 1;
        this._destOrientation = "W";
        // The last slot is set to differ from the live values, so the first UpdateObjectPosition
        // call registers the dragon under its real slot.
        this._lastOrientation = "N";
        this._lastPosition = 3;

        //assign the healthpoints
        this._hp = (int)GetComponent<healthControl>().healthPoints;
        // Needs _summonIcon already set; the egg path skips this call.
        this._summonIcon.GetComponent<DragonSummonIcon>().SetNewHealthPoints(this._hp);
        this._isDead = false;
        this._respawnTimer = 0;

        //set spawn animation
        this._transition = (animationControl)this.DragonSpawnMesh.GetComponent(typeof(animationControl));
        // The animationControl references are fetched only in the two start-up setups; every later
        // pose method depends on them.
        this._animation1 = (animationControl)this.DragonMesh1.GetComponent(typeof(animationControl));
        this._animation2 = (animationControl)this.DragonMesh2.GetComponent(typeof(animationControl));
        this._transition.walkAnimationStart = 56;
        this._transition.walkAnimationEnd = 64;
        this._animation1.walkAnimationStart = 48;
        this._animation1.walkAnimationEnd = 56;
        this._animation2.walkAnimationStart = 0;
        this._animation2.walkAnimationEnd = 8;
        // Start sizes are recorded from the scene scale before anything changes it, and before the
        // spawn mesh is shrunk to 0.1 below.
        this._transition.SetStartSize(DragonSpawnMesh.transform.localScale.x);
        this._animation1.SetStartSize(DragonMesh1.transform.localScale.x);
        this._animation2.SetStartSize(DragonMesh2.transform.localScale.x);
        this._transition.changeMaterial(_transition.atlas1, 1);
        this._animation1.changeMaterial(_animation1.atlas1, 1);
        this._animation2.changeMaterial(_animation2.atlas2, 1);
        this._transition.animationLoop = 1;
        this._animation1.animationLoop = 1;
        this._animation2.animationLoop = 1;

        // The spawn mesh is placed 0.2 lower in local z than DragonMesh1.
        float zvalue = DragonMesh1.transform.localPosition.z - 0.2f;
        Vector3 meshPosition = DragonSpawnMesh.transform.localPosition;
        meshPosition.z = zvalue;
        DragonSpawnMesh.transform.localPosition = meshPosition;
        
        // The renderers end up hidden whatever state they had; MakeSpawnEffect reveals them as the
        // effect progresses.
        if (!DragonSpawnMesh.renderer.enabled)
            DragonSpawnMesh.renderer.enabled = true;
        if (!DragonMesh1.renderer.enabled)
            DragonMesh1.renderer.enabled = true;
        if (!DragonMesh2.renderer.enabled)
            DragonMesh2.renderer.enabled = true;
        DragonSpawnMesh.renderer.enabled = false;
        DragonMesh1.renderer.enabled = false;
        DragonMesh2.renderer.enabled = false;
        if (this.SpawnEffect.activeInHierarchy)
            this.SpawnEffect.SetActive(false);
        if (this.DieEffect.activeInHierarchy)
            this.DieEffect.SetActive(false);
        // Starting at 0.1 lets MakeSpawnEffect grow the spawn mesh up to DragonMesh1's size.
        this.DragonSpawnMesh.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        if (this.Selector.activeInHierarchy)
            this.Selector.SetActive(false);
        if (this.SelectedSummonLight.activeInHierarchy)
            this.SelectedSummonLight.SetActive(false);

        // The three meshes and the spawn effect are lifted 3 units above the root in y, then each
        // is moved 3 units lower in z.
        meshPosition = this.DragonMesh1.transform.position;
        meshPosition.y = this.transform.position.y + 3;
        this.DragonMesh1.transform.position = meshPosition;
        meshPosition = this.DragonMesh2.transform.position;
        meshPosition.y = this.transform.position.y + 3;
        this.DragonMesh2.transform.position = meshPosition;
        meshPosition = this.DragonSpawnMesh.transform.position;
        meshPosition.y = this.transform.position.y + 3;
        this.DragonSpawnMesh.transform.position = meshPosition;
        meshPosition = this.SpawnEffect.transform.position;
        meshPosition.y = this.transform.position.y + 3;
        this.SpawnEffect.transform.position = meshPosition;
        meshPosition = this.DragonMesh1.transform.position;
        meshPosition.z = meshPosition.z - 3;
        this.DragonMesh1.transform.position = meshPosition;
        meshPosition = this.DragonMesh2.transform.position;
        meshPosition.z = meshPosition.z - 3;
        this.DragonMesh2.transform.position = meshPosition;
        meshPosition = this.DragonSpawnMesh.transform.position;
        meshPosition.z = meshPosition.z - 3;
        this.DragonSpawnMesh.transform.position = meshPosition;
        meshPosition = this.SpawnEffect.transform.position;
        meshPosition.z = meshPosition.z - 3;
        this.SpawnEffect.transform.position = meshPosition;

        // _wasDead is cleared so the next death plays its sound and DieAgain again.
        this._justSpawned = true;
        this._wasDead = false;
        
    }

    public virtual void SetEggValues()
    {
        this._isCaged = true; //block the summon until the cage has been destroyed
        // The egg stays where it was placed in the scene, snapped to the nearest quadrant, and
        // that quadrant sets the live orientation and position.
        this._moveToFinal = LevelQuadrants.getClosestQuadrant(this.transform.position); //the egg should be in the closest quadrant
        this._orientation = LevelQuadrants.getOrientation(this._moveToFinal);
        this._position = LevelQuadrants.getPosition(this._moveToFinal);
        this._startPosition = this._moveToFinal; //set the actual position        
        this._moveTo = this._moveToFinal;

        //test values to valid changes
        this._destPosition = this._position;
        this._destOrientation = this._orientation;
        this._lastOrientation = this._orientation;
        // Makes the last position differ from the live one so the first UpdateObjectPosition
        // registers the egg: position 1 gives 2, position 3 gives 2.
        if (this._position == 3)
            this._lastPosition = 2;
        else
            this._lastPosition = this._position + 1;

        //assign the healthpoints
        this._hp = (int)GetComponent<healthControl>().healthPoints;
        // The egg path does not report hp to the icon.
        this._isDead = false;
        this._respawnTimer = 0;

        //set spawn animation
        this._transition = (animationControl)this.DragonSpawnMesh.GetComponent(typeof(animationControl));
        this._animation1 = (animationControl)this.DragonMesh1.GetComponent(typeof(animationControl));
        this._animation2 = (animationControl)this.DragonMesh2.GetComponent(typeof(animationControl));
        // The egg starts on idle frames 24 to 32 for both walk meshes.
        this._transition.walkAnimationStart = 40;
        this._transition.walkAnimationEnd = 48;
        this._animation1.walkAnimationStart = 24;
        this._animation1.walkAnimationEnd = 32;
        this._animation2.walkAnimationStart = 24;
        this._animation2.walkAnimationEnd = 32;  
        this._transition.SetStartSize(DragonSpawnMesh.transform.localScale.x);
        this._animation1.SetStartSize(DragonMesh1.transform.localScale.x);
        this._animation2.SetStartSize(DragonMesh2.transform.localScale.x);
        this._transition.changeMaterial(_transition.atlas1, 1);
        this._animation1.changeMaterial(_animation1.atlas1, 1);
        this._animation2.changeMaterial(_animation2.atlas2, 1);
        this._transition.animationLoop = 1;
        this._animation1.animationLoop = 1;
        this._animation2.animationLoop = 1;

        float zvalue = DragonMesh1.transform.localPosition.z - 0.2f;
        Vector3 meshPosition = DragonSpawnMesh.transform.localPosition;
        meshPosition.z = zvalue;
        DragonSpawnMesh.transform.localPosition = meshPosition;
        // Unlike the normal start, both walk meshes stay visible and the spawn mesh is hidden,
        // since no spawn effect follows.
        if (DragonSpawnMesh.renderer.enabled)
            DragonSpawnMesh.renderer.enabled = false;
        if (!DragonMesh1.renderer.enabled)
            DragonMesh1.renderer.enabled = true;
        if (!DragonMesh2.renderer.enabled)
            DragonMesh2.renderer.enabled = true;
        if (this.SpawnEffect.activeInHierarchy)
            this.SpawnEffect.SetActive(false);
        if (this.DieEffect.activeInHierarchy)
            this.DieEffect.SetActive(false);
        this.DragonSpawnMesh.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        if (this.Selector.activeInHierarchy)
            this.Selector.SetActive(false);
        if (this.SelectedSummonLight.activeInHierarchy)
            this.SelectedSummonLight.SetActive(false);

        // With _justSpawned false, an egg goes straight to normal behaviour once the cage is
        // lifted.
        this._justSpawned = false;
        this._wasDead = false;
    }

    /// <summary>
    /// Called from Update after the death timeline; it resets position, slot, hp and visuals as
    /// SetStartValues does, reusing the already fetched animation components.
    /// </summary>
    public virtual void SetRespawnValues()
    {
        this.transform.position = new Vector3(0, 0, 0); //set on 0 cause since is in the scene, no need for calculate build points (means, game start calculations)
        //create the values for spawn position        
        this._orientation = "W";
        this._position = 1;
        this._startPosition = this.transform.position; //set the actual position
        this._moveToFinal = LevelQuadrants.getClosestQuadrant(new Vector3(-3, 0, 0)); //set the spawn point
        this._moveTo = this._moveToFinal;

        //test values to valid changes
        this._destPosition = 1;
        this._destOrientation = "W";
        this._lastOrientation = "N";
        this._lastPosition = 3;

        //assign the healthpoints
        this._hp = (int)GetComponent<healthControl>().healthPoints;
        this._summonIcon.GetComponent<DragonSummonIcon>().SetNewHealthPoints(this._hp);
        this._isDead = false;
        this._respawnTimer = 0;

        //restart spawn animation
        this._transition.walkAnimationStart = 0;
        // These one-frame ranges with loop 2 are overwritten further down in the same call; the
        // values left afterwards are the spawn ranges with loop 1, and the changeMaterial calls in
        // between run while the one-frame ranges are still set.
        this._transition.walkAnimationEnd = 1;
        this._animation1.walkAnimationStart = 0;
        this._animation1.walkAnimationEnd = 1;
        this._animation2.walkAnimationStart = 0;
        this._animation2.walkAnimationEnd = 1;  
        // The transition's start size is taken from DragonMesh1's x scale here, not from the spawn
        // mesh as in SetStartValues.
        this._transition.SetStartSize(DragonMesh1.transform.localScale.x);
        this._animation1.SetStartSize(DragonMesh1.transform.localScale.x);
        this._animation2.SetStartSize(DragonMesh2.transform.localScale.x);
        this._transition.changeMaterial(_transition.atlas1, 1);
        this._animation1.changeMaterial(_animation1.atlas1, 1);
        this._animation2.changeMaterial(_animation2.atlas2, 1);
        this._transition.animationLoop = 2;
        this._animation1.animationLoop = 2;
        this._animation2.animationLoop = 2;

        this._transition.walkAnimationStart = 56;
        this._transition.walkAnimationEnd = 64;
        this._animation1.walkAnimationStart = 48;
        this._animation1.walkAnimationEnd = 56;
        this._animation2.walkAnimationStart = 0;
        this._animation2.walkAnimationEnd = 8;   
        this._transition.animationLoop = 1;
        this._animation1.animationLoop = 1;
        this._animation2.animationLoop = 1;
        // Only the transition and mesh 1 timers are restarted.
        this._transition.RestartTimer(); //this restart the looping
        this._animation1.RestartTimer();
        // Turning the collider back on makes the dragon clickable again.
        if (!this.DragonCollider.activeInHierarchy)
            this.DragonCollider.SetActive(true);

        if (!DragonSpawnMesh.renderer.enabled)
            DragonSpawnMesh.renderer.enabled = true;
        if (!DragonMesh1.renderer.enabled)
            DragonMesh1.renderer.enabled = true;
        if (!DragonMesh2.renderer.enabled)
            DragonMesh2.renderer.enabled = true;
        DragonSpawnMesh.renderer.enabled = false;
        DragonMesh1.renderer.enabled = false;
        DragonMesh2.renderer.enabled = false;
        if (this.SpawnEffect.activeInHierarchy)
            this.SpawnEffect.SetActive(false);
        if (this.DieEffect.activeInHierarchy)
            this.DieEffect.SetActive(false);
        // The spawn mesh starts at 0.1 with DragonMesh1's facing sign, so MakeSpawnEffect grows it
        // in the matching direction.
        if (DragonMesh1.transform.localScale.x > 0)
            this.DragonSpawnMesh.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        else
            this.DragonSpawnMesh.transform.localScale = new Vector3(-0.1f, 0.1f, 0.1f);
        if (this.Selector.activeInHierarchy)
            this.Selector.SetActive(false);
        if (this.SelectedSummonLight.activeInHierarchy)
            this.SelectedSummonLight.SetActive(false);

        // Only the y lift is applied here; unlike SetStartValues, no z shift follows.
        Vector3 meshPosition = this.DragonMesh1.transform.position;
        meshPosition.y = this.transform.position.y + 3;
        this.DragonMesh1.transform.position = meshPosition;
        meshPosition = this.DragonMesh2.transform.position;
        meshPosition.y = this.transform.position.y + 3;
        this.DragonMesh2.transform.position = meshPosition;
        meshPosition = this.DragonSpawnMesh.transform.position;
        meshPosition.y = this.transform.position.y + 3;
        this.DragonSpawnMesh.transform.position = meshPosition;
        meshPosition = this.SpawnEffect.transform.position;
        meshPosition.y = this.transform.position.y + 3;
        this.SpawnEffect.transform.position = meshPosition;

        // Starts the spawn effect on the next Update.
        this._justSpawned = true;
        this._wasDead = false;
    }

    public virtual bool CheckIfIsFirst()
    {
        // True until GUIControl.DragonFound is set; Start then uses the caged egg setup instead of
        // a summon.
        return !GUIControl.DragonFound;
    }

    /// <summary>
    /// Runs every frame while _justSpawned. On the first frame it starts SpawnEffect, hides the
    /// meshes and plays sound 0; over 4 seconds the spawn mesh grows to the dragon's size and then
    /// fades out; then the dragon goes to idle.
    /// </summary>
    public virtual void MakeSpawnEffect()
    {
        // SpawnEffect's active state marks that the start-up steps have already run for this
        // spawn.
        if (!SpawnEffect.activeInHierarchy)
        {
            SpawnEffect.SetActive(true);
            //turn of the renderer
            if (DragonMesh1.renderer.enabled)
                DragonMesh1.renderer.enabled = false;
            if (DragonMesh2.renderer.enabled)
                DragonMesh2.renderer.enabled = false;
            if (DragonSpawnMesh.renderer.enabled)
                DragonSpawnMesh.renderer.enabled = false;
            //play appearance sound
            _dragonGrunts.PlaySound(0);
        }
        //the first thing is to announce a forced movement to the summon, if is not in the right place
        if (this.transform.position != this._moveTo)
            this.transform.position = this._moveTo;

        //the next function is to play the dragon spawn sound
        this._respawnTimer += Time.deltaTime;
        // Uses the shared _respawnTimer, which both start-up setups and the respawn zero before
        // this runs.
        if (this._respawnTimer < 4)
        {
            if (!DragonSpawnMesh.renderer.enabled)
            {
                // The spawn mesh appears fully opaque and fades out only after it has finished
                // growing.
                DragonSpawnMesh.renderer.enabled = true;
                int startAlpha = 1;
                Color newColor = DragonSpawnMesh.renderer.material.color;
                newColor.a = startAlpha;
                DragonSpawnMesh.renderer.material.color = newColor;
            }
            //do the magic appearance effect
            float scaleMagic = 0;
            float colorAlpha = 0;
            //check if looking right
            if (DragonMesh1.transform.localScale.x > 0)
            {
                if (DragonSpawnMesh.transform.localScale.x < DragonMesh1.transform.localScale.x)
                {
                    // Grows by DragonMesh1's x scale per second: a target of 2 from 0.1 takes
                    // about 0.95 seconds. When it reaches the target, DragonMesh1 becomes visible.
                    scaleMagic = DragonSpawnMesh.transform.localScale.x + (Time.deltaTime * DragonMesh1.transform.localScale.x);
                    if (scaleMagic >= DragonMesh1.transform.localScale.x)
                    {
                        scaleMagic = DragonMesh1.transform.localScale.x;
                        DragonMesh1.renderer.enabled = true;
                    }
                    DragonSpawnMesh.transform.localScale = new Vector3(scaleMagic, scaleMagic, scaleMagic);
                }
                else
                {
                    // Alpha falls by deltaTime, about one second to transparent, and is clamped at
                    // 0.
                    colorAlpha = DragonSpawnMesh.renderer.material.color.a - Time.deltaTime;
                    if (colorAlpha < 0)
                    {
                        colorAlpha = 0;
                        Color newColor = DragonSpawnMesh.renderer.material.color;
                        newColor.a = colorAlpha;
                        DragonSpawnMesh.renderer.material.color = newColor;
                    }
                    else
                    {
                        Color newColor = DragonSpawnMesh.renderer.material.color;
                        newColor.a = colorAlpha;
                        DragonSpawnMesh.renderer.material.color = newColor;
                    }
                }
            }
            else
            {
                // Facing-left case: both scales are negative, so adding deltaTime times the
                // negative target moves x down toward it while y and z keep the positive
                // magnitude.
                if (DragonSpawnMesh.transform.localScale.x > DragonMesh1.transform.localScale.x)
                {
                    scaleMagic = DragonSpawnMesh.transform.localScale.x + (Time.deltaTime * DragonMesh1.transform.localScale.x);
                    if (scaleMagic <= DragonMesh1.transform.localScale.x)
                    {
                        scaleMagic = DragonMesh1.transform.localScale.x;
                        DragonMesh1.renderer.enabled = true;
                    }
                    DragonSpawnMesh.transform.localScale = new Vector3(scaleMagic, scaleMagic *-1, scaleMagic * -1);
                }
                else
                {
                    colorAlpha = DragonSpawnMesh.renderer.material.color.a - Time.deltaTime;
                    if (colorAlpha < 0)
                    {
                        colorAlpha = 0;
                        Color newColor = DragonSpawnMesh.renderer.material.color;
                        newColor.a = colorAlpha;
                        DragonSpawnMesh.renderer.material.color = newColor;
                    }
                    else
                    {
                        Color newColor = DragonSpawnMesh.renderer.material.color;
                        newColor.a = colorAlpha;
                        DragonSpawnMesh.renderer.material.color = newColor;
                    }
                }
            }            
        }
        //wait until this effect is end
        else
        {            
            // After 4 seconds the effect ends, movement is allowed again and the timer is freed
            // for the death timeline.
            SpawnEffect.SetActive(false);
            DragonSpawnMesh.renderer.enabled = false;
            this._justSpawned = false;
            this._respawnTimer = 0;
            this.IdleToDirection();
        }
    }

    /// <summary>
    /// Acts only on the frame the left button goes down. A hit on the dragon's own parts toggles
    /// selection, while a click elsewhere or on empty space with the dragon selected issues a move.
    /// Both are skipped for outside selections, and a move is also skipped when the click is on the
    /// icon.
    /// </summary>
    public virtual void ManageClicks()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit = new RaycastHit();
            // The ray reaches only 20 units, so clicks on more distant colliders are handled like
            // clicks on empty space.
            if (Physics.Raycast(ray.origin, ray.direction, out hit, 20))
            {
                //first, if clicked this object
                if (hit.collider.gameObject == this.DragonCollider
                    || hit.collider.gameObject == this.DragonMesh1
                    || hit.collider.gameObject == this.DragonMesh2
                    || hit.collider.gameObject == this.DragonSpawnMesh)
                {
                    // An outside selection ignores clicks on the dragon itself.
                    if (!this._selectedFromOutside)
                        this.ToogleSelection(false);                    
                }                
                else
                {//then if this was selected, checked if the player clicked in a movible area
                    // Issues the move and deselects in one step, matching SetMoveToMousePosition.
                    if (this._summonSelected && !this._selectedFromOutside && !this.ClickedInIcon())
                    {
                        SetMovement();
                        this._summonSelected = !this._summonSelected;
                        this._justAttackedTo = string.Empty;
                        this._dragonGrunts.PlaySound(2);
                    }
                }
            }
            else
            {
                // A click that hits nothing still counts as a move order.
                if (this._summonSelected && !this._selectedFromOutside && !this.ClickedInIcon())
                {
                    SetMovement();
                    this._summonSelected = !this._summonSelected;
                    this._justAttackedTo = string.Empty;
                    this._dragonGrunts.PlaySound(2);
                }
            }

            // Runs after every left click, hiding the selector once the dragon is no longer
            // selected.
            this.DeactivateIfNotSelected();
        }
    }

    public virtual void ManageBehaviour()
    {
        //if the current position is diferent from the destination point, move the summon
        if (this.transform.position != this._moveTo)
        {
            // While walking, attacking is off and the attack facing is cleared, so arrival starts
            // from the quadrant's idle pose.
            this._startAttacking = false;
            this._justAttackedTo = string.Empty;
            this.MoveToNextPosition();
        }
        else
        {
            // Arrival lets Update call AttackFunction on this same frame.
            this._startAttacking = true;
            if (!this._isAttacking)
                this.IdleToDirection();
        }
    }

    public virtual void AttackFunction()
    {
        // Example with AttackDelay 2: after 1 second the idle pose is applied every frame; at 2
        // seconds the timer resets and an attack fires, whose pose replaces the idle one. The
        // timer keeps running while walking, so an attack can come right on arrival.
        this._attackTimer = this._attackTimer + Time.deltaTime; //the attack timer
        //the idle default position is to watch towards direction, so after attack, return a while to look north
        if (this._attackTimer > 1)
            this.IdleToDirection();
        //if the timer exceeds the attacktime
        if (this._attackTimer >= this.GeneralAttackData.AttackDelay)
        {
            this._attackTimer = 0; //restar the timer
            // A comet is chosen whenever the special timer has reached FireCometDelay; otherwise a
            // fireball.
            if (this._specialAttackTimer >= this.SpecialAttackData.FireCometDelay)
                this.SpecialAttackFunction();
            else
                this.GeneralAttackFunction();
        }
    }

    public virtual void GeneralAttackFunction()
    {
        //we have to catch all the monsters in all the west way (from requested position)        
        int positionToCheck = this._position;
        // Monsters are looked up by the dragon's own lane orientation and position.
        UnityScript.Lang.Array monsters = MonsterPosition.getMonstersFrom(this._orientation, positionToCheck);

        //check for more monsters in better ranges
        if (monsters.length == 0 && positionToCheck < 3)
        {
            // An empty slot widens the search by one step: position 2 checks 3 next, while
            // position 3 is not widened.
            positionToCheck++;
            monsters = MonsterPosition.getMonstersFrom(this._orientation, positionToCheck);
        }
        if (monsters.length > 0)
        {
            // Finding any monster in the lane cancels healing and restarts the idle wait.
            this._healTimer = 0;
            this._isHealing = false;
            this._isAttacking = true;
            bool doMonsterAttack = false;
            // Only the first monster in the list is targeted.
            GameObject monster = monsters[0] as GameObject;
            if (monster != null)
            {
                float distance = Vector3.Distance(this.transform.position, monster.transform.position);
                // Out of range, no fireball is made; the dragon stops attacking and returns to its
                // idle pose.
                if (distance < this.GeneralAttackData.AttackDistance)
                {
                    doMonsterAttack = true;

                    string attackOrientation = this._orientation;
                    // The weapon is given the possibly widened position, not the dragon's own.
                    int attackPosition = positionToCheck;
                    Vector3 currentPosition = this.transform.position;
                    Vector3 newRotation = new Vector3(0, 0, WeaponOrbs.getPositionAngle(attackOrientation));
                    GameObject clone = null;
                    clone = (GameObject)Instantiate(this.GeneralAttackData.FireBall, currentPosition, this.transform.rotation);
                    //consideration of position
                    float tempY = clone.transform.position.y + 3;
                    // The fireball is lifted 3 units in y, like the dragon meshes in
                    // SetStartValues.
                    Vector3 tempPosition = clone.transform.position;
                    tempPosition.y = tempY;
                    clone.transform.position = tempPosition;
                    // When the monster is lower on screen in y, the fireball takes a z 0.2 less
                    // than the dragon's.
                    if (monster.transform.position.y < currentPosition.y)
                    {
                        float tempZ = currentPosition.z - 0.2f;
                        tempPosition = clone.transform.position;
                        tempPosition.z = tempZ;
                        clone.transform.position = tempPosition;
                    }
                    //make spawn weapon effect animation
                    clone.transform.eulerAngles = newRotation;
                    // All weapon data is filled in before GoToMonster sets it moving.
                    clone.GetComponent<weaponControl>().setWeaponData(attackOrientation, attackPosition);
                    clone.GetComponent<weaponControl>().weaponData.damage = this.GeneralAttackData.Attack;
                    clone.GetComponent<weaponControl>().weaponData.effectTime = this.BurnTime;
                    clone.GetComponent<weaponControl>().SetEffectParticlesFire(null, BurnParticles, this.BurnDamagePerSecond, this.BurnTime, 1);
                    clone.GetComponent<weaponControl>().GoToMonster();

                    this._dragonGrunts.PlaySound(4);
                    // The pose faces the actual monster offset and records the attack label for
                    // later idle poses.
                    this.AttackTowards(monster.transform.position - this.transform.position);
                }            
            }
            this._isAttacking = doMonsterAttack;
            if (doMonsterAttack == false)
                this.IdleToDirection();
            }            
        //if there are no monsters, start healing
        else if (!this._isHealing)
        {
            // Only while not yet healing: each empty check adds one AttackDelay, and healing
            // starts once the sum exceeds IdleStartHealingTime.
            this._healTimer += this.GeneralAttackData.AttackDelay;
            if (this._healTimer > this.IdleStartHealingTime)
            {
                this._isHealing = true;
                this._healTimer = 0;
            }
        }
    }

    public virtual void SpecialAttackFunction()
    {
        // Counts monsters in all eight lanes and keeps the strictly largest, so ties go to the
        // earlier label in this list.
        string[] orientations = { "N", "NE", "E", "SE", "S", "SW", "W", "NW" };
        int bestOrientation = 0;
        int highestMonsters = 0;

        // Look for the road with most monsters
        int orientationCounter = 0;
        while (orientationCounter < 8)
        {
            int numMonsters = MonsterPosition.GetAllMonstersFromOrientation(orientations[orientationCounter]).length;
            if (numMonsters > highestMonsters)
            {
                highestMonsters = numMonsters;
                bestOrientation = orientationCounter;
            }
            orientationCounter++;
        }

        // With no monsters anywhere it falls back to a fireball, and the special timer is not
        // reset, so the next attack cycle tries a comet again.
        if (highestMonsters == 0)
        {
            this.GeneralAttackFunction();
            return;
        }

        // Attack towards a random monster of the decided lane
        UnityScript.Lang.Array monsters = MonsterPosition.GetAllMonstersFromOrientation(orientations[bestOrientation]);
        // The int overload of Random.Range excludes the upper bound, so the index is valid for the
        // non-empty list.
        int monsterCounter = Random.Range(0, monsters.length);
        this._isAttacking = true;

        GameObject monster = monsters[monsterCounter] as GameObject;
        if (monster != null)
        {
            // The cooldown restarts only when a comet is actually launched.
            this._specialAttackTimer = 0;

            string attackOrientation = orientations[bestOrientation];
            // The target position number comes from the quadrant nearest the monster.
            Vector3 monsterPosition = LevelQuadrants.getClosestQuadrant(monster.transform.position);
            int monsterPositionNumber = LevelQuadrants.getPosition(monsterPosition);

            // The comet is created at a fixed world point and sent by weaponControl toward the
            // chosen lane and position.
            Vector3 tempPosition = new Vector3(30, 30, -8);
            Vector3 tempRotation = new Vector3(0, 0, WeaponOrbs.getPositionAngle(attackOrientation));

            GameObject clone = null;
            clone = (GameObject)Instantiate(this.SpecialAttackData.FireComet, tempPosition, this.transform.rotation);
            //make spawn weapon effect animation
            clone.transform.eulerAngles = tempRotation;
            clone.GetComponent<weaponControl>().setWeaponData(attackOrientation, monsterPositionNumber);
            clone.GetComponent<weaponControl>().weaponData.damage = this.SpecialAttackData.FireCometAttack;
            clone.GetComponent<weaponControl>().weaponData.effectTime = this.BurnTime;
            clone.GetComponent<weaponControl>().SetEffectParticlesFire(null, BurnParticles, this.BurnDamagePerSecond, this.BurnTime, 1);
            clone.GetComponent<weaponControl>().GoToMonster();
            // Comets play the roar instead of AttackTowards, so the recorded attack label stays
            // unchanged.
            this.MakeRoarAnimation();
        }
        else
        {
            this._isAttacking = false;
            this.IdleToDirection();
        }
    }

    /// <summary>
    /// Runs each frame while selected. The first call shows the selector at scale 0.1 and places
    /// the light 0.4 above DragonMesh1 in y and 0.1 further in z; later calls grow the selector to
    /// about 1.
    /// </summary>
    public virtual void PlaySelectionAnimation()
    {
        //first, check if is activated and activate without conditions
        if (!this.Selector.activeInHierarchy)
        {
            this.Selector.SetActive(true);
            // Logs once each time the selector is switched on.
            Debug.Log("Selector is now: " + Selector.activeInHierarchy);
            if (!this.SelectedSummonLight.activeInHierarchy)
                this.SelectedSummonLight.SetActive(true);
            this.SelectedSummonLight.transform.position = this.DragonMesh1.transform.position;
            float yvalue = this.SelectedSummonLight.transform.position.y + 0.4f;
            Vector3 newPosition = this.SelectedSummonLight.transform.position;
            newPosition.y = yvalue;
            this.SelectedSummonLight.transform.position = newPosition;
            yvalue = this.SelectedSummonLight.transform.position.z + 0.1f;
            newPosition = this.SelectedSummonLight.transform.position;
            newPosition.z = yvalue;
            this.SelectedSummonLight.transform.position = newPosition;
            this.Selector.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        }
        //then, do the animation
        Vector3 currentScale = this.Selector.transform.localScale;
        float scaleMagic = 0f;
        // Grows 4 units per second and can overshoot 1 by up to one frame's step: at 30 frames per
        // second, 0.9 becomes about 1.03, which the branch below shrinks back to exactly 1.
        if (currentScale.x < 1)
        {
            scaleMagic = Time.deltaTime * 4;
            this.Selector.transform.localScale = new Vector3(currentScale.x + scaleMagic, currentScale.y + scaleMagic, currentScale.z + scaleMagic);

        }
        else if (currentScale.x > 1)
        {
            //make the magic scale
            scaleMagic = Time.deltaTime;
            // Shrinks 1 unit per second and clamps at 1, so the selector settles at scale 1.
            currentScale = new Vector3(currentScale.x - scaleMagic, currentScale.y - scaleMagic, currentScale.z - scaleMagic);
            if (currentScale.x < 1)
                currentScale = new Vector3(1, 1, 1);
            this.Selector.transform.localScale = currentScale;
        }
    }

    public virtual void UpdateObjectPosition()
    {
        //first, update the value of position with the orientation
        Vector3 currentPosition = LevelQuadrants.getClosestQuadrant(this.transform.position);
        // Refreshes the live orientation and position from the nearest quadrant. While alive, it
        // re-registers the dragon when either value changes; while dead, it drops the last slot on
        // every call, and the last values stay unchanged until a respawn resets them.
        this._orientation = LevelQuadrants.getOrientation(currentPosition);
        this._position = LevelQuadrants.getPosition(currentPosition);
        //first, determine if is alive
        if (!this._isDead)
        {
            //check for the position
            if (this._position != this._lastPosition)
            {
                // A position change re-adds under the old orientation; if the orientation also
                // changed, the next block moves it again, so both changes end in the new slot
                // after two drop and add pairs.
                ObjectsInLevel.DropObject(this.gameObject, this._lastOrientation, this._lastPosition);
                this._lastPosition = this._position;
                ObjectsInLevel.AddObject(this.gameObject, this._lastOrientation, this._lastPosition);
            }
            //check for orientation
            if (this._orientation != this._lastOrientation)
            {
                ObjectsInLevel.DropObject(this.gameObject, this._lastOrientation, this._lastPosition);
                this._lastOrientation = this._orientation;
                ObjectsInLevel.AddObject(this.gameObject, this._lastOrientation, this._lastPosition);
            }
        }
        else
        {
            //check for the position and remove if dies
            ObjectsInLevel.DropObject(this.gameObject, this._lastOrientation, this._lastPosition);
        }
    }
    /// <summary>
    /// Runs during the first 3 seconds of death, lowering the local y of the three meshes by 3
    /// units per second down to 0 and moving SpawnEffect down by the same amount. From a local y of
    /// 3 it lands in one second.
    /// </summary>
    public virtual void AnimateFall()
    {
        //animate the fall until arrive to scene
        if (DragonMesh1.transform.localPosition.y > 0)
        {
            float localPosition = DragonMesh1.transform.localPosition.y - (Time.deltaTime * 3);
            if (localPosition < 0)
                localPosition = 0;
            // The step actually taken, so on a clamped final frame SpawnEffect moves only as far
            // as the meshes did.
            float yvalue = DragonMesh1.transform.localPosition.y - localPosition;
            float localPositionFloat = localPosition;
            Vector3 mesh1 = DragonMesh1.transform.localPosition;
            mesh1.y = localPositionFloat;
            DragonMesh1.transform.localPosition = mesh1;
            mesh1 = DragonMesh2.transform.localPosition;
            mesh1.y = localPositionFloat;
            DragonMesh2.transform.localPosition = mesh1;
            mesh1 = DragonSpawnMesh.transform.localPosition;
            mesh1.y = localPositionFloat;
            DragonSpawnMesh.transform.localPosition = mesh1;

            Vector3 effect1 = SpawnEffect.transform.localPosition;
            effect1.y = effect1.y - yvalue;
            SpawnEffect.transform.localPosition = effect1;
        }
    }

    /// <summary>
    /// The setup must come first: it fetches the animation components and resets state that Update
    /// reads. The sound component is fetched afterwards, which works because neither setup plays a
    /// sound.
    /// </summary>
    public virtual void Start()
    {
        //check if is first time summoning:
        if (!this.CheckIfIsFirst()) //if is not the first summon
            this.SetStartValues();
        else
            this.SetEggValues();
        this._dragonGrunts = (SoundControl)this.gameObject.GetComponent(typeof(SoundControl));
    }

    /// <summary>
    /// Order each frame: pause and cage gates, then either the spawn effect or healing followed by
    /// acting or the death timeline, and finally the half-second slot update, which also runs while
    /// dead.
    /// </summary>
    public virtual void Update()
    {
        //make sure the scene is runnig
        if (GUIControl.currentState != 1)
            return;
        //the cage is blocking the behaviour
        if (this._isCaged)
            return;
        //first, play the appearance sound
        if (this._justSpawned)
        {
            // Nothing else runs during the spawn effect, not even the slot update below.
            this.MakeSpawnEffect();
        }        
        else
        {
            if (this._isHealing)
            {
                // Heals in whole-second ticks: with IdleHealPerSecond 5, hp rises by 5 each second
                // until capped.
                this._healTimer = this._healTimer + Time.deltaTime;
                if (this._healTimer > 1)
                {
                    this._healTimer = 0;
                    this.HealSummon(this.IdleHealPerSecond);
                }
            }
            //then, make the functions that the dragon can make, rangin from movement and attack, thought only if is not dead
            if (!this._isDead)
            {
                // The comet cooldown advances only on frames when the dragon is alive and acting.
                this._specialAttackTimer = this._specialAttackTimer + Time.deltaTime;
                // Clicks are handled before movement so a new destination takes effect this frame,
                // and attacks run only once the dragon stands on its target.
                this.ManageClicks();
                this.ManageBehaviour();
                if (this._startAttacking)
                    this.AttackFunction();
                //change aspect if selected
                if (this._summonSelected)
                    this.PlaySelectionAnimation();
            }
            else
            {
                //run only once to play roar effect
                if (!this._wasDead)
                {
                    // Plays the death sound and restarts both die animations once per death.
                    this._wasDead = true;
                    this._animation1.DieAgain();
                    this._animation2.DieAgain();
                    this._dragonGrunts.PlaySound(3);
                }
                // Timeline: seconds 0 to 3 fall, 3 to 6 fade away, and the respawn comes on the
                // first frame past both 6 seconds and RespawnTime.
                this._respawnTimer = this._respawnTimer + Time.deltaTime;
                //animate the die fly away
                if(this._respawnTimer <= 3)
                    this.AnimateFall();
                else if ((this._respawnTimer > 3) && (this._respawnTimer < 6))
                    this.AnimateDeadAway();
                //when the timer has reached the respawn, invoke another dragon
                else if (this._respawnTimer > this.RespawnTime)
                {
                    // Resetting _deadTimer lets the next death's fade start from zero.
                    this._deadTimer = 0;
                    this.SetRespawnValues();
                    this._respawnTimer = 0;
                }
                
            }
            
            //the only method that should run in dead mode is the object update
            //run the controls and update
            this._updateTimer = this._updateTimer + Time.deltaTime;
            // Slot registration is refreshed at most twice a second, both while alive and while
            // dead.
            if (this._updateTimer > 0.5f)
            {
                this._updateTimer = 0;
                this.UpdateObjectPosition();
            }
        }
    }
}
