/// <summary>
/// Coordinates the long-press chart previews of one list: it may refuse a press, and it hears when
/// a preview starts and when it ends.
/// </summary>
public interface IForceTouchController
{
    bool CanStartTorchTouch(ForceTouchChartDisplayer sender);

    void OnForceTouchStarted(ForceTouchChartDisplayer sender);

    void OnForceTouchFinished(ForceTouchChartDisplayer sender);
}
