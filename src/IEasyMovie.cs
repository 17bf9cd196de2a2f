using System;
/// <summary>
/// Contract for a video player; load a file before playing or seeking, and call UnLoad when
/// finished.
/// </summary>
public interface IEasyMovie
{
    void Load(string strFileName);

    void Play();

    void Stop();

    void Pause();

    /// <summary>
    /// 设置视频的声音。
    /// </summary>
    /// <param name="fVolume">The f volume.</param>
    void SetVolume(float fVolume);

    /// <summary>
    /// 获取视频当前的播放进度。
    /// </summary>
    /// <returns></returns>
    int GetSeekPosition();

    /// <summary>
    /// 调整视频的播放进度。
    /// </summary>
    /// <param name="iSeek">进度百分比</param>
    void SeekTo(int iSeek);

    /// <summary>
    /// 设置视频的播放速度。
    /// </summary>
    /// <param name="fSpeed">Speed</param>
    void SetSpeed(float fSpeed);

    /// <summary>
    /// Duration, width and height are integers, so they only carry meaning once the video is loaded
    /// and ready.
    /// </summary>
    int GetDuration();

    int GetVideoWidth();

    int GetVideoHeight();

    void UnLoad();

    /// <summary>
    /// The AddOn methods register callbacks that stay in place until ClearOnEvent removes them all,
    /// so clear before adding again to avoid duplicate handlers.
    /// </summary>
    void AddOnReady(Action action);

    void AddOnResize(Action action);

    void AddOnEnd(Action action);

    void AddOnVideoFirstFrameReady(Action action);

    void AddOnMovieError(Action action);

    void ClearOnEvent();

}
