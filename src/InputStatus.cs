using UnityEngine;

/// <summary>
/// 입력 상태. Player Input에서 사용한다.
/// </summary>
public class InputStatus
{
    /// <summary>
    /// 눌림 유무. 현재 눌렸는지.
    /// </summary>
    public bool pressed_;
    /// <summary>
    /// 누르기 시작한 시각
    /// </summary>
    public float pressedAt_;
    /// <summary>
    /// 이전 눌림 유무. 한 프레임 전의 누림 유무.
    /// </summary>
    public bool prevPressed_;

    public InputStatus()
    {
    }

    /// <summary>
    /// 현재의 눌림 유무를 이전의 눌림 유무로 복사한다.
    /// </summary>
    public void Backup()
    {
        // Call once per frame before reading new input. Pushed and Released compare against this
        // copy.
        prevPressed_ = pressed_;
    }

    /// <summary>
    /// 누르기 시작했을 때.
    /// </summary>
    public void Press()
    {
        // Only the first Press sets the start time; later calls keep it until Reset sets it back
        // to 0.
        if (pressedAt_ <= 0)
        {
            pressedAt_ = Time.time;
        }

        pressed_ = true;
    }

    /// <summary>
    /// 눌림 상태인지.
    /// </summary>
    /// <returns></returns>
    public bool Pressed()
    {
        return pressed_;
    }

    /// <summary>
    /// 떨어진 순간인지.
    /// </summary>
    /// <returns></returns>
    public bool Released()
    {
        return (prevPressed_ == true && pressed_ == false);
    }

    /// <summary>
    /// 누른 순간인지.
    /// </summary>
    /// <returns></returns>
    public bool Pushed()
    {
        return (prevPressed_ == false && pressed_ == true);
    }

    /// <summary>
    /// 모든 값을 초기화한다.
    /// </summary>
    public void Reset()
    {
        // prevPressed_ is kept, so Released can still report true after a reset while pressed.
        pressed_ = false;
        pressedAt_ = 0;
    }
}
