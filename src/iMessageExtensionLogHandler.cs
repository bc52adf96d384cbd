using UnityEngine;
using System.Collections;
using System.Collections.Generic;

#if UNITY_EDITOR_OSX && UNITY_IOS
using UnityEditor.iOS.Xcode;
#endif

public class iMessageExtensionLogHandler : MonoBehaviour
{
    void Start()
    {
    }

    IEnumerator ReportStickerSentLog()
    {
        int stickerSent = 0;
        Dictionary<string, string> param = new Dictionary<string, string>();
        param.Add("Prestige_Count: ", PluginWrapper.Instance.FlurryParamRounding(GameSave.PrestigeTimes, 5));
        param.Add("Highest_Stage: ", PluginWrapper.Instance.FlurryParamRounding(GameSave.HighestRound, 10));

        while ((stickerSent = PGiMessageExtensionBridge.GetiMessageStickerSent()) > 0)
        {
            //We only report max 10 sticker sent in a single operation
            int eventReported = Mathf.Min(10, stickerSent);
            for (int i = 0; i < eventReported; ++i)
            {
                PluginWrapper.Instance.LogFlurryEvent("iMessageStickerUsage", param);
            }
            PGiMessageExtensionBridge.SetiMessageStickerSent(stickerSent - eventReported);
            yield return new WaitForSeconds(10f);
        }
    }
}
