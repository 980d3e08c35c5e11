/*
 * Shows a chart while a touch is pressed hard, scales it with touch pressure, and reports success
 * either for a light tap or for a press pushed through a bounce stage. Init supplies the chart,
 * data source, callback and optional controller, and it must run first because every entry point
 * returns early until it has. OnPointerDown arms the logic. Update then reads the first touch's
 * pressure each frame to show, scale and bounce the chart, and OnPointerUp or OnPointerExit ends
 * the press. The optional controller can refuse a start and is told when a press begins and ends.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ForceTouchChartDisplayer : MonoBehaviour
{
    /// <summary>
    /// Scale range for pressure-driven growth; the scaling formula in Update reaches
    /// CHART_MAX_SCALE when the pressure fraction hits 1, since 0.4 + 0.4 × 1 = 0.8.
    /// </summary>
    private const float CHART_MIN_SCALE = 0.4f;
    private const float CHART_MAX_SCALE = 0.8f;
    private const float CHART_BOUNCE_MAX_SCALE = 1f;

    /// <summary>
    /// Pressure thresholds in rising order: a release whose peak stays at or below 1 counts as a
    /// tap, above 1.1 the chart shows, 1.1 to 2.5 maps to scale, 3 starts the bounce, and above 6
    /// completes the press.
    /// </summary>
    private const float NO_FORCE_TOUCH_PRESSURE = 1;
    private const float MIN_TOUCH_PRESSURE = 1.1f;
    private const float MAX_TOUCH_PRESSURE = 2.5f;
    private const float ANIMATE_TOUCH_PRESSURE = 3;
    private const float TOUCH_SUCCESS_PRESSURE = 6;

    private const float MAX_DIM_ALPHA_VALUE = 0.8f;

    public Transform DisplayPosition;

    private float _currentPressure;
    /// <summary>
    /// Highest pressure seen since the press started; it is reset to 0 on stop so each press is
    /// judged on its own peak.
    /// </summary>
    private float _maxReachedPressure;

    private bool _isStarted;
    private bool _isChartShowing;

    private Vector3 _currentChartScale;

    private Chart _chart;

    private System.Func<Chart.ChartData> _getChartDataFunc;
    private System.Action _onSuccessCallback;
    private IForceTouchController _forceTouchController;
    private Image _dimBackground;

    private bool _isInit;

    private float _current_max_scale;

    /// <summary>
    /// Stores the collaborators and sets _isInit; the pointer handlers and Update do nothing until
    /// this has run.
    /// </summary>
    public void Init(
        Chart chart,
        Image dimBackground,
        System.Func<Chart.ChartData> getChartDataFunc,
        System.Action onSuccessCallback,
        IForceTouchController forceTouchController = null)
    {
        _chart = chart;
        _getChartDataFunc = getChartDataFunc;
        _onSuccessCallback = onSuccessCallback;
        _forceTouchController = forceTouchController;
        _dimBackground = dimBackground;

        _isInit = true;
    }

    /// <summary>
    /// Starts a press at zero scale with the showing and bounce flags cleared; the chart object is
    /// activated later, by Update, once pressure passes MIN_TOUCH_PRESSURE.
    /// </summary>
    private void _startRunningTouchLogic()
    {
        _isStarted = true;
        _currentChartScale = Vector3.zero;
        _hasTriggeredBounce = false;
        _chart.transform.localScale = _currentChartScale;
        _isChartShowing = false;

        if (_forceTouchController != null)
        {
            _forceTouchController.OnForceTouchStarted(this);
        }
    }

    /// <summary>
    /// Pulls fresh chart data, activates the chart at the given world position and shows the dim
    /// background; Update calls it once per press, on the first frame above MIN_TOUCH_PRESSURE.
    /// </summary>
    private void _displayChart(Vector3 rootPosition, Chart.ChartData chartData)
    {
        _chart.UpdateChartData(chartData);
        _chart.gameObject.SetActive(true);
        _chart.transform.position = rootPosition;

        _isChartShowing = true;

        _showDimBackground();
    }

    /// <summary>
    /// Ends a press: hides the chart, clears both pressures and the bounce flag so the next press
    /// starts clean, then notifies the controller last.
    /// </summary>
    private void _stopRunningTouchLogic()
    {
        _chart.gameObject.SetActive(false);
        _isChartShowing = false;

        _currentPressure = 0;
        _maxReachedPressure = 0;

        _isStarted = false;

        _hideDimBackground();

        _hasTriggeredBounce = false;

        if (_forceTouchController != null)
        {
            _forceTouchController.OnForceTouchFinished(this);
        }
    }

    private void _hideDimBackground()
    {
        if (_dimBackground != null)
        {
            _setDimBackgroundAlpha(0);

            _dimBackground.gameObject.SetActive(false);
        }
    }

    private void _showDimBackground()
    {
        if (_dimBackground != null)
        {
            _dimBackground.gameObject.SetActive(true);
        }
    }

    private void _setDimBackgroundAlpha(float value)
    {
    }

    public void OnPointerDown()
    {
        if (!_isInit) { return; }

        // When a controller is present it can veto the start; a repeated down while a press is
        // running is ignored.
        if (_forceTouchController != null && !_forceTouchController.CanStartTorchTouch(this))
        {
            return;
        }

        if (!_isStarted)
        {
            _startRunningTouchLogic();
        }
    }

    public void OnPointerUp()
    {
        if (!_isInit) { return; }

        if (_isStarted)
        {
            // A peak at or below 1 means no force press, so the release counts as a tap; with no
            // touches the pressure stays 0, which also passes. A peak above 1 ends the press with
            // no callback.
            bool isNoForceTouch = _maxReachedPressure >= 0 && _maxReachedPressure <= NO_FORCE_TOUCH_PRESSURE;
            if (isNoForceTouch)
            {
                if (_onSuccessCallback != null)
                {
                    _onSuccessCallback();
                }
            }

            _stopRunningTouchLogic();
        }
    }

    public void OnPointerExit()
    {
        if (!_isInit) { return; }

        // Leaving the area cancels the press with no success callback.
        if (_isStarted)
        {
            _stopRunningTouchLogic();
        }
    }

    bool _hasTriggeredBounce;
    bool isBouncing;
    Sequence _sequence;
    /// <summary>
    /// Drives the press frame by frame; on a frame with no touch, the previous pressure value is
    /// kept.
    /// </summary>
    public void Update()
    {
        if (!_isInit) { return; }

        if (_isStarted)
        {
            if (Input.touchCount > 0)
            {
                _currentPressure = Input.GetTouch(0).pressure;
            }

            if (_maxReachedPressure < _currentPressure)
            {
                _maxReachedPressure = _currentPressure;
            }

            if (_currentPressure > MIN_TOUCH_PRESSURE)
            {
                if (!_isChartShowing)
                {
                    // The first frame above the threshold only shows the chart; scaling starts on
                    // the next frame, so the chart sits at zero scale for that one frame.
                    _displayChart(DisplayPosition.position, _getChartDataFunc());
                }
                else
                {
                    // Maps 1.1–2.5 onto 0–1, so pressure 1.8 gives (1.8 - 1.1) / 1.4 = 0.5; values
                    // above 2.5 give more than 1.
                    float animationPercent = (_currentPressure - MIN_TOUCH_PRESSURE) / (MAX_TOUCH_PRESSURE - MIN_TOUCH_PRESSURE);

                    if (_currentPressure > TOUCH_SUCCESS_PRESSURE)
                    {
                        // Success needs the bounce to have been triggered and finished, so a jump
                        // straight past 6 without a frame in the 3–6 band does nothing. The press
                        // is stopped before the callback runs, which keeps later frames from
                        // firing it again.
                        if (_hasTriggeredBounce && !isBouncing)
                        {
                            _stopRunningTouchLogic();
                            if (_onSuccessCallback != null)
                            {
                                _onSuccessCallback();
                            }
                        }
                    }
                    else if (_currentPressure >= ANIMATE_TOUCH_PRESSURE)
                    {
                        // The bounce fires once per entry into the 3–6 band: any old sequence is
                        // killed, the chart tweens to CHART_MAX_SCALE in 0.15 s, and the appended
                        // callback clears isBouncing when the tween ends.
                        if (!_hasTriggeredBounce)
                        {
                            _hasTriggeredBounce = true;
                            isBouncing = true;

                            if (_sequence != null)
                            {
                                _sequence.Kill();
                            }

                            _sequence = DOTween.Sequence();

                            _sequence.Append(_chart.transform
                                .DOScale(new Vector3(CHART_MAX_SCALE, CHART_MAX_SCALE, CHART_MAX_SCALE), 0.15f)
                                .SetEase(Ease.OutExpo));
                            _sequence.AppendCallback(() =>
                            {
                                isBouncing = false;
                            });
                            _sequence.Play();
                        }

                        float dimOpacityPercent = (_currentPressure - ANIMATE_TOUCH_PRESSURE) / TOUCH_SUCCESS_PRESSURE;
                        _setDimBackgroundAlpha(dimOpacityPercent * MAX_DIM_ALPHA_VALUE);
                    }
                    else
                    {
                        // Dropping below 3 mid-bounce kills the tween and clears isBouncing, so
                        // the direct scaling below takes over.
                        if (isBouncing)
                        {
                            if (_sequence != null)
                            {
                                _sequence.Kill();
                            }
                            isBouncing = false;
                        }

                        if (_hasTriggeredBounce)
                        {
                            // After a bounce the fraction is capped at 1, holding scale at 0.8
                            // between 2.5 and 3; without a bounce it is not capped, so pressure
                            // 2.9 gives about 1.29 and a scale of about 0.91.
                            animationPercent = Mathf.Min(1, animationPercent);
                        }

                        // Scale is 0.4 + 0.4 × fraction, so a fraction of 0.5 gives 0.6.
                        _currentChartScale.x = _currentChartScale.y = _currentChartScale.z =
                            CHART_MIN_SCALE + (CHART_MIN_SCALE * animationPercent);

                        _chart.transform.localScale = _currentChartScale;

                        _setDimBackgroundAlpha(0);

                        // Falling back below 2.5 after a bounce re-arms it, so the next rise into
                        // the 3–6 band bounces again.
                        if (_hasTriggeredBounce && animationPercent < 1)
                        {
                            _hasTriggeredBounce = false;
                        }
                    }
                }
            }
        }
    }
}
