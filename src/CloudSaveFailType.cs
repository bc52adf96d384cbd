/// <summary>
/// Why a cloud save failed; PGCloudSavedGameManager passes it as an int to ShowCloudSaveFail.
/// </summary>
public enum CloudSaveFailType
{
    Download,
    Upload,
    Autheticated
}
