/*
 * Opens the platform mail client with a prefilled support message. The subject and body are built
 * from app and device information.
 */
using UnityEngine;

public static class EmailTool
{
    public static void SendEmailCross(string email, string subject, string body)
    {
        System.Func<string, string> escapeURL = url => WWW.EscapeURL(url).Replace("+", "%20");
        subject = escapeURL(subject);
        body = escapeURL(body);

        Application.OpenURL("mailto:" + email
            + "?subject=" + subject
            + "&body=" + body);
    }

    public static string EmailSubject()
    {
        // Example form: "<product> V<version> <device model>".
        return Application.productName + " V" + Application.version + " " + SystemInfo.deviceModel;
    }

    public static string EmailBody()
    {
        // Starts with the localized text GameText.COMMON_15 and appends one diagnostic line per
        // field, including the device unique identifier.
        string body = GameText.COMMON_15;
        body += "\nApp version=" + Application.version;
        body += "\nDevice type=" + SystemInfo.deviceType;
        body += "\nDevice model=" + SystemInfo.deviceModel;
        body += "\nDevice os=" + SystemInfo.operatingSystem;
        body += "\nDevice id=" + SystemInfo.deviceUniqueIdentifier;
        body += "\nScreen=" + Screen.width + "*" + Screen.height;
        body += "\nLauguage=" +  Application.systemLanguage;
        body += "\n";
        return body;
    }
}
