using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Darkens the screen and closes itself once the timeout runs out unless closed first.
/// </summary>
public class TimeoutBlocker : MonoBehaviour
{
	public const float DefaultTimeout = 10f;

	// Current timeout
	protected float timeout = -1;

    // timeout duration
    protected float timeoutDuration = DefaultTimeout;
	
	public void Show()
	{
		Show(DefaultTimeout);
	}

	// Show the screen and wait for timeout
	public void Show(float timeout)
	{
        this.timeout = timeout;
        // Kept so subclasses can turn the remaining time into a fraction of the whole.
        this.timeoutDuration = timeout;
		ShowBlocker();
	}

	protected virtual void ShowBlocker()
	{
		GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0.8f);
	}

    // Update is called once per frame
    protected virtual void Update()
    {
        if (this.timeout >= 0)
        {
            CountingUpdate();
        }
    }

    protected virtual void CountingUpdate()
    {
        // After the timeout goes negative, Update stops counting, so TimeoutAction fires once per
        // Show.
        this.timeout -= Time.deltaTime;

        // Close when timeout means it was blocking but never received
        // any cancel message. This usually happens when in-game communications
        // failed (network disconnected? server error? etc).
        if (this.timeout < 0)
        {
            TimeoutAction();
        }        
    }

    public void Close()
    {
        this.timeout = -1;
        HideBlocker();
    }

    protected virtual void HideBlocker()
    {
        GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
    }

    protected virtual void TimeoutAction()
    {
        Close();
    }    
}
