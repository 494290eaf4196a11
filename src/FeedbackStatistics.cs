/*
 * Gathers device details, game settings, progress counts and stored register data into one JSON
 * object and posts it to the save-statistics-report API call. SendReport builds the report through
 * GenerateReport, and the callback stores the current game time in Register as
 * last_report_send_time.
 */
using SimpleJSON;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Networking;

public class FeedbackStatistics {
    
    private static FeedbackStatistics instance;

    public FeedbackStatistics() {
    }

    /// <summary>
    /// Reads each value when called, so the report shows the current state; Game.instance must
    /// already exist because several entries read from it.
    /// </summary>
    public JSONClass GenerateReport() {
        JSONClass json = new JSONClass() {
            { "deviceUniqueIdentifier", new JSONData(SystemInfo.deviceUniqueIdentifier) },
            { "deviceName", new JSONData(SystemInfo.deviceName) },
            { "deviceModel", new JSONData(SystemInfo.deviceModel) },
            { "deviceLang", new JSONData(Application.systemLanguage.ToString()) },
            { "adLifesCount", new JSONData(Game.GetIntValue("ad-lifes-count")) },
            { "maxLifes", new JSONData(Game.GetIntValue("max-lifes")) },
            { "lifeWaitSeconds", new JSONData(Game.GetIntValue("life-wait-seconds")) },
            { "starCount", new JSONData(Game.instance.GetStarCount()) },
            { "cupCount", new JSONData(Game.instance.GetCupCount()) },
            { "time", new JSONData(Game.instance.GetTime()) },
            { "static_unique_id", new JSONData(Game.GetStaticUniqueInt()) },
            { "levels_result_count", new JSONData(Game.instance.levelResults.Count) },
            { "registerData", Register.GenerateJson() },
            { "progressData", Game.instance.GenerateProgressJson() },
        };

        return json;
    }

    public void SendReport() {
        JSONClass requestJson = GenerateReport();
        var jsonText = requestJson.ToString();

        // The request takes the serialized text, not the JSON node.
        Game.SendApiRequest("save-statistics-report", jsonText, SendReportCallback);
    }

    public void SendReportCallback(JSONNode response) {
        // The response is not inspected, and the time is narrowed to float before it is stored.
        Register.SetValue("last_report_send_time", (float)Game.instance.GetTime());
    }

    public static FeedbackStatistics GetInstance() {
        // Created on the first call; later calls return the same object.
        if(instance == null) {
            instance = new FeedbackStatistics();
        }

        return instance;
    }


}
