/*
 * Walks a pet sprite back and forth between two points in a repeating cycle of idle, walk and stop
 * phases. Activate places it at RightPoint facing left and starts the idle timer. When the wait
 * ends, Update flips the direction, plays the position tween and fires the walk animation.
 * PetInTargetPoint switches the pet to Stop, and the Stop clip's event calls
 * StopAnimationCompleted to start a new idle wait. Deactivate halts both Update and the tween.
 */
using UnityEngine;
using System.Collections.Generic;
using DarkTonic.MasterAudio;

public class PetBehaviour : MonoBehaviour
{
    public List<RuntimeAnimatorController> PetsAnimators;

    private enum MovementDir
    {
        Left,
        Right
    }
    private enum PetStates
    {
        None = -1,
        Idle,
        Walk,
        Stop
    }    

    public Vector3 RightPoint = Vector3.zero;
    public Vector3 LeftPoint = Vector3.zero;
    private float _elapsedTime;
    private float _idleTime;
    private Animator _animator;
    private TweenPosition _tweenPosition;
    private Vector3 Aux = Vector3.zero;
    /// <summary>
    /// Base scale; a negative x mirrors the sprite so it faces left while walking toward LeftPoint.
    /// </summary>
    private Vector3 _scale = new Vector3(1.2f, 1.2f,1);
    private PetStates _currentState = PetStates.None;
    private MovementDir _movementDir;
    private bool _animationActive;

    /// <summary>
    /// Random.Range with floats includes both ends, so equal bounds give a fixed wait.
    /// </summary>
    public float MinIdleTime = 8.0f;
    public float MaxIdleTime = 8.0f;

    private void Awake()
    {
        _animator = GetComponent<Animator>();
        _tweenPosition = GetComponent<TweenPosition>();       
    }

    void Start()
    {

    }

    /// <summary>
    /// The direction is set to Right so that the first flip in Update sends the pet Left, away from
    /// RightPoint where it is placed. All three triggers are reset so that a trigger set before
    /// deactivation cannot fire on restart.
    /// </summary>
    public void Activate()
    {
        _animationActive = true;
        _currentState = PetStates.Idle;
        _elapsedTime = 0.0f;
        _idleTime = Random.Range(MinIdleTime, MaxIdleTime);
        _animator.ResetTrigger("WalkTrigger");
        _animator.ResetTrigger("StopTrigger");
        _animator.ResetTrigger("IdleTrigger");
        _movementDir = MovementDir.Right;
        transform.position = RightPoint;
        Aux = _scale;
        Aux.x *= -1;
        transform.localScale = Aux;
        _tweenPosition.from = RightPoint;
        _tweenPosition.to = LeftPoint;
        _tweenPosition.ResetToBeginning();
        // The tween stays off until InitializeMovement plays it.
        _tweenPosition.enabled = false;
    }

    public void Deactivate()
    {
        _animationActive = false;
        _tweenPosition.enabled = false;
    }

    private void InitializeMovement(MovementDir MovDir)
    {
        // Left walks from RightPoint to LeftPoint mirrored, and Right walks back at normal scale.
        // ResetToBeginning makes each PlayForward start from the from point.
        if (MovDir == MovementDir.Left)
        {
            transform.position = RightPoint;
            Aux = _scale;
            Aux.x *= -1;
            transform.localScale = Aux;
            _tweenPosition.from = RightPoint;
            _tweenPosition.to = LeftPoint;
            _tweenPosition.ResetToBeginning();
            _tweenPosition.PlayForward();
        }
        else
        {            
            transform.position = LeftPoint;
            Aux = _scale;             
            transform.localScale = Aux;           
            _tweenPosition.from = LeftPoint;
            _tweenPosition.to = RightPoint;
            _tweenPosition.ResetToBeginning();
            _tweenPosition.PlayForward();            
        }
    }

    void Update()
    {
        if (!_animationActive)
        {
            return;
        }

        switch (_currentState)
	    {
            case PetStates.Idle:                
                _elapsedTime += Time.deltaTime;

                if(_elapsedTime > _idleTime)
                {
                    _currentState = PetStates.Walk;
                    // 1 − 0 = 1 and 1 − 1 = 0, so the direction alternates on each walk.
                    _movementDir = (MovementDir)(1 - (int)_movementDir);
                    InitializeMovement(_movementDir);
                    _animator.SetTrigger("WalkTrigger");
                }
                break;
            case PetStates.Stop:
                break;
            case PetStates.Walk:
                //Function is called PetInTargetPoint, inspector has the link                
            default:
                break;
        }

	}   

    /// <summary>
    /// Called by the Stop clip's animation event; it returns the pet to Idle with a new random wait.
    /// </summary>
    private void StopAnimationCompleted()
    {
        _currentState = PetStates.Idle;
        _elapsedTime = 0.0f;
        _idleTime = Random.Range(MinIdleTime, MaxIdleTime);
        _animator.SetTrigger("IdleTrigger");
    }

    /// <summary>
    /// While in Stop, Update does nothing, and only StopAnimationCompleted moves the pet back to
    /// Idle.
    /// </summary>
    public void PetInTargetPoint()
    {
        _currentState = PetStates.Stop;
        _animator.SetTrigger("StopTrigger");
    }
    
    void OnDestroy()
    {
        PetsAnimators.Clear();
        PetsAnimators = null;
        _animator = null;
        _tweenPosition = null;
    }
}//Class
