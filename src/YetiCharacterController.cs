/*
 * Controls the player character as a small state machine. A tap sets a side velocity signed by the
 * facing direction and enters ChangingWalls. LateUpdate then moves the character sideways and
 * tries to snap to a touched wall other than the current one. Trigger events keep a list of
 * touching walls, kill the character on obstacles and report collectables. Leaving the snapped
 * wall with no tap since the last jump kills the character. Reset restores the idle state for a
 * new run.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class YetiCharacterController : MonoBehaviour {

#region State

    public enum YetiState { ChangingWalls, SnappedToWall, Dieing, Dead, Idle, DeadDrop};

    public AudioSource _deathSound;

    public AudioSource _collectSound;

    public AudioSource _jumpSound;

    private YetiState _currentState = YetiState.Idle;
    public YetiState CurrentState{
        get{
            return _currentState;
        }
    }

    public Action PlayerDied;
    public Action CollectableCollected;

    public Animation _wallDeathAnimation;
    public Animation _dropDeathAnimation;

    /// <summary>
    /// True means a tap is pending. Entering ChangingWalls consumes the tap, and entering without
    /// one kills the character. It starts true so the first ChangingWalls from StartGame succeeds.
    /// </summary>
    private bool _tappedForChangeWall = true;

    private UIAnchor _anchor;

    private bool _gameRunning;

    public bool GameRunning{
        get{
            return _gameRunning;
        } 
        set{
            _gameRunning = value;
        }
    }

    /// <summary>
    /// Runs the exit step of the current state, then enters the new one. Only leaving Idle has an
    /// exit step: it turns off the UIAnchor that entering Idle turns on.
    /// </summary>
    public void ChangeState(YetiState stateToChange){
        switch(_currentState){
        case YetiState.ChangingWalls:
            break;
        case YetiState.SnappedToWall:
            break;
        case YetiState.Dieing:
            break;
        case YetiState.Dead:
            break;
        case YetiState.DeadDrop:
            break;
        case YetiState.Idle:
            _anchor.enabled = false;
            break;
        }
        
        EnterState(stateToChange);
    }

    private bool _facingRight = true;
    public bool FacingRight{
        get{
            return _facingRight;
        }
    }

    private void EnterState(YetiState stateToEnter){
        var stateChange = true;

        switch(stateToEnter){
        case YetiState.ChangingWalls:
            // Re-entering ChangingWalls while already in it changes nothing, so a second tap
            // mid-jump only updates the velocity that ChangeWalls set.
            if(_currentState == YetiState.ChangingWalls){
                stateChange = false;
            } else if(!_tappedForChangeWall){
                // The nested ChangeState already sets the state to Dead; clearing stateChange
                // stops that from being overwritten with ChangingWalls.
                stateChange = false;
                ChangeState(YetiState.Dead);
                if(PlayerDied !=null){
                    PlayerDied();
                }
            } else {
                _tappedForChangeWall = false;
                _jumpSound.Play();
            }
            break;
        case YetiState.SnappedToWall:
            break;
        case YetiState.Dieing:
            break;
        case YetiState.Dead:
            _deathSound.Play();
            if(_facingRight){
                _wallDeathAnimation.Play("FallingRight");
            } else{
                _wallDeathAnimation.Play("FallingLeft");
            }
            break;
        case YetiState.DeadDrop:
            _deathSound.Play();

            _dropDeathAnimation.Play("FallingDown");
            break;
        case YetiState.Idle:
            _anchor.enabled = true;
            break;
        }

        if(stateChange){
            _currentState = stateToEnter;
        }
    }

    /// <summary>
    /// While snapped, places the character against the side of the current wall it faces. x is the
    /// wall's x plus half the wider of its scale or collider width, plus half the frame's width,
    /// mirrored when facing left. For example, wall x 100, scale 20, collider 1 and frame 10,
    /// facing right, give 100 + 10 + 5 = 115.
    /// </summary>
    public void AnimationChanged(GameObject currentFrame){
        if(_currentState == YetiState.SnappedToWall){
            var collider = _currentWall.GetComponent<BoxCollider>();

            var xPos = _currentWall.transform.localPosition.x; 

            var halfWallWidth = _currentWall.transform.localScale.x > collider.size.x? _currentWall.transform.localScale.x / 2: collider.size.x/2;

            if(_facingRight){
                xPos += halfWallWidth;
                xPos += currentFrame.transform.localScale.x/2;
            } else {
                xPos -= halfWallWidth;
                xPos -= currentFrame.transform.localScale.x/2;
            }

            gameObject.transform.localPosition = new Vector3(xPos, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
        }
    }

    private void UpdateStateMachine(){
        switch(_currentState){
        case YetiState.ChangingWalls:
            
            var pos = gameObject.transform.position;
            // The velocity is signed, so the sign chosen in ChangeWalls sets the side the
            // character moves to; Time.timeScale stops it while paused.
            gameObject.transform.position = new Vector3(pos.x + _currentSideVelocity * Time.timeScale, pos.y, pos.z);

            // Tries the first touching wall that is not the current one; if every touching wall is
            // the current wall, nothing is tried this frame.
            if(_touchingWalls.Count > 0){
                GameObject objectToSnap = null;

                foreach(var touchingWall in _touchingWalls){
                    if(_currentWall == null || !_currentWall.Equals(touchingWall)){
                        objectToSnap = touchingWall;
                        break;
                    }
                }
            
                if(objectToSnap !=null){
                    TryToSnap(objectToSnap);
                }
            }
            break;
        case YetiState.SnappedToWall:
            break;
        case YetiState.Dieing:
            break;
        case YetiState.Dead:
            break;
        }
    }

#endregion

    public float _sideVelocity = 0.01f;
    private float _currentSideVelocity;

    private float _fallingVelocity = 1;
    public float FallingVelocity{
        get{
            return _fallingVelocity;
        }
    }

    private GameObject _currentWall;

    private GameObject _lastTouchedObject;

    List<GameObject> _touchingWalls;
    
    void Awake(){
        _anchor = GetComponent<UIAnchor>();
        _touchingWalls = new List<GameObject>();
        // The side velocity starts positive, so the first jump after StartGame moves toward
        // positive x.
        _currentSideVelocity = _sideVelocity * MainGameController.ScreenDesignRatioFactor();
    }

    void SnapToWall(GameObject wallToSnap){
        _currentWall = wallToSnap;
        ChangeState(YetiState.SnappedToWall);
    }

    /// <summary>
    /// Snaps only when the wall lies on the side the character is moving toward. The travel
    /// direction is the facing, flipped when the velocity sign disagrees with it. On a snap the
    /// character faces away from the wall. For example, facing right with positive velocity means
    /// moving right, so only a wall with larger x is taken, and the character then faces left.
    /// </summary>
    bool TryToSnap(GameObject objectToSnap){
        bool didSnap = false;

        if(_currentWall == null || !_currentWall.Equals(objectToSnap)){

            bool wereTravelingAgainstFacing = false;
            bool wallsLeftToRight = false;

            if((!_facingRight && _currentSideVelocity > 0) || (_facingRight && _currentSideVelocity < 0)){
                wereTravelingAgainstFacing = true;       
            }

            if(gameObject.transform.localPosition.x > objectToSnap.transform.localPosition.x){
                wallsLeftToRight = true;
            } else {
                wallsLeftToRight = false;
            }

            var wallLeftToRightAndFacingRight = (wallsLeftToRight && _facingRight);
            var wallRightToLeftAndFacingLeft = (!wallsLeftToRight && !_facingRight);

            if((wereTravelingAgainstFacing && (wallLeftToRightAndFacingRight || wallRightToLeftAndFacingLeft))
                || (!wereTravelingAgainstFacing && !(wallLeftToRightAndFacingRight || wallRightToLeftAndFacingLeft))){

                _facingRight = wallsLeftToRight;
                didSnap = true;
                SnapToWall(objectToSnap);
            }
        }

        return didSnap;
    }

    /// <summary>
    /// Ignored unless a run is active. An obstacle kills the character at once with the drop
    /// animation. A wall enters the touching list at most once and, during ChangingWalls, is tried
    /// for a snap immediately instead of waiting for LateUpdate.
    /// </summary>
    void OnTriggerEnter(Collider other){
        if(_gameRunning){
            if(other.gameObject.tag == "Obstacle"){
                ChangeState(YetiState.DeadDrop);
                if(PlayerDied !=null){
                    PlayerDied();
                }
            } else if(other.gameObject.tag == "Wall"){

                if(!_touchingWalls.Contains(other.gameObject)){
                    _touchingWalls.Add(other.gameObject);
                }

                if(_currentState == YetiState.ChangingWalls){
                    TryToSnap(other.gameObject);
                }
            } else if(other.gameObject.tag == "Collectable"){
                _collectSound.Play();
                if(CollectableCollected !=null){
                    CollectableCollected();
                }
            }

            _lastTouchedObject = other.gameObject;
        }
    }

    /// <summary>
    /// Restores new-run defaults: positive side velocity, facing right, a pending tap so the first
    /// jump succeeds, Idle state with the anchor on, and no touching or current wall.
    /// </summary>
    public void Reset(){
        _currentSideVelocity = _sideVelocity * MainGameController.ScreenDesignRatioFactor();
        _facingRight = true;
        _tappedForChangeWall = true;

        ChangeState(YetiState.Idle);
        gameObject.GetComponent<UIAnchor>().enabled = true;

        _touchingWalls.Clear();
        _currentWall = null;
    }

    /// <summary>
    /// Leaving the current wall while snapped starts a ChangingWalls entry; with no tap since the
    /// last jump, EnterState turns that entry into death.
    /// </summary>
    void OnTriggerExit(Collider other){
        _touchingWalls.Remove(other.gameObject);
       
        if(_currentWall !=null && _currentWall.Equals(other.gameObject) && _currentState == YetiState.SnappedToWall){
            ChangeState(YetiState.ChangingWalls);
        }
    }

    /// <summary>
    /// The sign of the side speed follows facing. After a snap the character faces away from the
    /// wall, so the jump heads for the other side.
    /// </summary>
    void ChangeWalls(){

        if(_facingRight){
            _currentSideVelocity = _sideVelocity * MainGameController.ScreenDesignRatioFactor();
        } else {
            _currentSideVelocity = -_sideVelocity * MainGameController.ScreenDesignRatioFactor();
        }
        _tappedForChangeWall = true;
        ChangeState(YetiState.ChangingWalls);
    }

    public void InputClicked(){
        if(_gameRunning){
            ChangeWalls();
        }
    }

    /// <summary>
    /// The state machine runs in LateUpdate, after every Update of the frame.
    /// </summary>
    void LateUpdate(){
        UpdateStateMachine();
    }
}
