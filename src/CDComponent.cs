/*
 * Runs the cooldown overlay on a skill button: a child "SpriteCD" whose fill drains in Update over
 * the total seconds. StartCD shows the bar, sets the state and adds a TimerHeap timer. EndCD
 * clears the flag, hides the bar and deletes the timer. IsInCDStatus reports the flag. The timer
 * counts _cdCurrentTime down, clamped at zero, while the bar's drain reads only the total.
 */
using UnityEngine;

public class CDComponent : MonoBehaviour
{

    Transform _transform;
    UISprite _cdProgressBar;

    int _cdTotalTime;
    bool _isStartCD;

    uint _timerId;
    int _cdCurrentTime;
    float _cdStartTime;

    void Start()
    {
        _transform = this.transform;
        _cdProgressBar = _transform.Find("SpriteCD").GetComponent<UISprite>();
        _cdProgressBar.gameObject.SetActive(false);
    }


    public void StartCD(int currTime, int totalTime)
    {
        this._cdProgressBar.gameObject.SetActive(true);
        this._cdTotalTime = totalTime;
        _cdCurrentTime = currTime;
        // The bar starts at the part of the total still to run; a total of 0 starts it empty.
        this._cdProgressBar.fillAmount = totalTime > 0 ? (float)currTime / totalTime : 0;
        _isStartCD = true;
        _cdStartTime = 0;
        _timerId = TimerHeap.AddTimer(200, 1000, OnTimer);
    }

    void OnTimer()
    {
        if (_cdCurrentTime >= 0)
        {
            _cdCurrentTime--;
        }
        if (_cdCurrentTime < 0)
        {
            _cdCurrentTime = 0;
        }
    }

    public void EndCD()
    {
        _isStartCD = false;
        // EndCD can run before Start has bound the bar, for example on hero death, so the bar is
        // checked first.
        if (_cdProgressBar != null)
        {
            _cdProgressBar.fillAmount = 1;
            _cdProgressBar.gameObject.SetActive(false);
        }
        TimerHeap.DelTimer(_timerId);
    }

    void Update()
    {
        if (!_isStartCD)
        {
            return;
        }
        // The fill drops by deltaTime/total per frame: with a total of 5 at 60 fps, about 0.0033 a
        // frame, reaching 0.01 after about 4.95 seconds. With a total of 0 and a positive frame
        // time, the step is infinite and the cooldown ends on the first frame.
        this._cdProgressBar.fillAmount -= 1.0f / this._cdTotalTime * Time.deltaTime;

        // The small threshold snaps the last sliver to zero and ends the cooldown.
        if (this._cdProgressBar.fillAmount <= 0.01f)
        {
            _cdProgressBar.fillAmount = 0;
            EndCD();
        }
    }


    public bool IsInCDStatus
    {
        get
        {
            return _isStartCD;
        }
    }


    void OnDestroy()
    {
        // Ending on destroy removes the timer together with the component.
        EndCD();
    }
}
