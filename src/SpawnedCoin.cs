/*
 * Animates a spawned coin popup in two phases run by Update. First it drifts along its start
 * direction at Speed while alphaStateValue rises by AlphaSpeed per second. When that value reaches
 * 1, the label is hidden and the direction is aimed at the destination. The coin then flies there
 * at a speed shaped by AfterDirectionSpeedCurve, shrinking as the remaining distance falls. On
 * arrival the overridable ReachedDestination deactivates it. Subclasses call InitializeBase to
 * restart an instance with a new label, target, phase and scale.
 */
using UnityEngine;

public class SpawnedCoin : MonoBehaviour
{
    private UILabel _moneyText;
    private UISprite _sprite;
    private float _initialDistance;

    private float alphaStateValue;
    private Vector2 _direction = Vector2.up;
    private Vector3 _mover = Vector3.zero;
    private Vector3 _scaler = Vector3.zero;
    private Vector3 _destinationPosition = Vector3.zero;
    private Vector3 _initialScale = Vector3.zero;
    private bool _isActive = false;

    public float Speed;
    public float AlphaSpeed;
    public int GraphicDepth;
    public float MinimumSize;
    public float AfterDirectionSpeed;
    public AnimationCurve AfterDirectionSpeedCurve;

    protected bool _cancelIncrease;

    public bool IsActive
    {
        get { return _isActive; }
    }

    private void Awake()
    {
        _sprite = GetComponent<UISprite>();
        _moneyText = transform.GetChild(0).GetComponent<UILabel>();
        // z stays 1, while UpdateDirectionState sets x and y every frame.
        _scaler.z = 1;
        _initialScale = new Vector3(1, 1, 1);
    }

    private void Start()
    {
        _sprite.depth = GraphicDepth;
        _moneyText.depth = GraphicDepth;
    }

    private void Update()
    {
        _mover = transform.position;
        if (alphaStateValue < 1)
        {
            UpdateAlphaState();
        }
        else
        {
            UpdateDirectionState();
        }
        transform.position = _mover;
    }

    private void UpdateAlphaState()
    {
        _mover.x += _direction.x * Time.deltaTime * Speed;
        _mover.y += _direction.y * Time.deltaTime * Speed;
        alphaStateValue += Time.deltaTime * AlphaSpeed;
        if (alphaStateValue >= 1)
        {
            // The direction is the whole offset to the target, not a unit vector, so each step
            // below scales with the starting distance.
            _direction = _destinationPosition - transform.position;
            _initialDistance = Vector2.Distance(transform.position, _destinationPosition);
            _moneyText.gameObject.SetActive(false);
        }
    }

    private void UpdateDirectionState()
    {
        float distanceToDestination = Vector2.Distance(transform.position, _destinationPosition);
        // This is 1 when the phase starts and falls toward 0 at the target. E.g. halfway the curve
        // is evaluated at 0.5 and the scale is 0.5, unless that is below MinimumSize.
        float percentValue = distanceToDestination / (_initialDistance);
        float speed = Time.deltaTime * (AfterDirectionSpeedCurve.Evaluate(1 - percentValue) * AfterDirectionSpeed);
        _mover.x += _direction.x * speed;
        _mover.y += _direction.y * speed;
        _scaler.x = (percentValue < MinimumSize) ? MinimumSize : percentValue;
        _scaler.y = _scaler.x;
        transform.localScale = _scaler;
        // Arrival is tested only on y and one step ahead: the flight ends once the next step would
        // reach or pass the destination height.
        if (transform.position.y + _direction.y*speed >= _destinationPosition.y)
        {
            ReachedDestination();
        }
    }

    /// <summary>
    /// Restarts the coin with an upward start direction; the overload below takes a custom start
    /// direction instead.
    /// </summary>
    protected void InitializeBase(string quantity, Vector3 destinationPosition, bool cancelIncrease = false)
    {
        _isActive = true;
        _moneyText.text = quantity;
        _moneyText.gameObject.SetActive(true);
        alphaStateValue = 0;
        _direction = Vector2.up;
        _destinationPosition = destinationPosition;
        this.transform.localScale = _initialScale;
        _cancelIncrease = cancelIncrease;
    }

    protected void InitializeBase(string quantity, Vector2 direction, Vector3 destinationPosition, bool cancelIncrease = false)
    {
        _isActive = true;
        _moneyText.text = quantity;
        _moneyText.gameObject.SetActive(true);
        alphaStateValue = 0;
        _direction = direction;
        _destinationPosition = destinationPosition;
        this.transform.localScale = _initialScale;
        _cancelIncrease = cancelIncrease;
    }


    protected virtual void ReachedDestination()
    {
        _isActive = false;
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Deactivates like ReachedDestination but skips its override, so subclasses grant nothing.
    /// </summary>
    public void Cancel()
    {
        _isActive = false;
        this.gameObject.SetActive(false);
    }

    public void ChangeLabelColor(Color c)
    {
        _moneyText.color = c;
    }

    private void OnDestroy()
    {
        _moneyText = null;
        _sprite = null;
        AfterDirectionSpeedCurve = null;
    }
}
