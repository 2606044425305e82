/// <summary>
/// An ad network as AdvManager drives it.
/// </summary>
public interface BaseAdv
{
    void Init();
    void LoadBanner();
    void ShowBanner();
    void ReShowBanner();
    void HideBanner();
    void LoadInters();
    void ShowInters();
    void LoadVideo();
    void ShowVideo();
    void LoadNative();
    void CleanNativeView();
    void ShowNative();
}
