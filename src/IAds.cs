public interface IAds
{
    void LoadAds();
    void ShowAds();
    bool IsAviableIntersitial();
}
