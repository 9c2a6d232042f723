/*
 * Rewrites the platform config files in the project with the given keys. Each target is read line
 * by line, any line naming a known setting is replaced with a freshly built line holding the new
 * value, and the joined text is written back to the same path. The Android side edits the manifest
 * and can also export the share image; the iOS side edits a parameter header. readAndriodFile and
 * readIOSFile only build the new text and saveFile writes it, so the read must finish before the
 * write truncates the file.
 */
using UnityEngine;
using System.IO;
using System;

/// <summary>
/// SDK 工具类，对iOS和Android 的部分配置信息进行扫描，修改等处理
/// </summary>
public class SDKUtil
{

    /// <summary>
    /// //Android 平台，需要修改的配置文件是 AndroidManifest.xml，路径在 Plugins/Android/AndroidManifest.xml
    /// </summary>
    public static void AndriodConfig(Texture2D shareimg, string umengAppKey, string weixinAppId, string weixinAppSecret, string qqAppId, string qqAppSecret,string orientationStr)
    {
        // Application.dataPath is the project's Assets folder in the editor, so this targets
        // Assets/Plugins/Android.
        string AndriodPath = Application.dataPath + "/Plugins/Android/AndroidManifest.xml";
        //修改配置文件，并且保存
        saveFile(AndriodPath, readAndriodFile(AndriodPath, umengAppKey, weixinAppId, weixinAppSecret, qqAppId, qqAppSecret,orientationStr));

        if (shareimg != null)
        {
            string imgPath = Application.dataPath + "/Plugins/Android/res/drawable-ldpi/shareimg.jpg";
            // EncodeToPNG only works on a texture marked readable, which the error branch below
            // asks for.
            byte[] png = shareimg.EncodeToPNG();
            // FileMode.Create replaces any existing image at this path.
            BinaryWriter bw = new BinaryWriter(new FileStream(imgPath, FileMode.Create));
            bw.Write(png);
            bw.Flush();
            bw.Close();
            Debug.Log("commit succuss");
        } else
        {
            Debug.LogError("请先把要分享的图片设置成readable，然后拖到EasySDK的shareimg");
        }
    }

    /// <summary>
    /// iOS 平台，需要修改的配置文件是 MyParameters.h，路径在 Plugins/iOS/MyParameters.h
    /// </summary>
    public static void IOSConfig(string umengAppKey, string weixinAppId, string weixinAppSecret, string qqAppId, string qqAppSecret, string shareTitle, string shareUrl, string adsMogoKey)
    {
        string IOSPath = Application.dataPath + "/Plugins/iOS/MyParameters.h";
        //修改配置文件，并且保存
        saveFile(IOSPath, readIOSFile(IOSPath, umengAppKey, weixinAppId, weixinAppSecret, qqAppId, qqAppSecret, shareTitle, shareUrl, adsMogoKey));
    }

    /// <summary>
    /// 读取Android文件，并且修改
    /// </summary>
    /// <param name="path">文件路径</param>
    public static string readAndriodFile(string path, string umengAppKey, string weixinAppId, string weixinAppSecret, string qqAppId, string qqAppSecret,string orientationStr)
    {
        //使用流的形式读取  
        StreamReader sr = File.OpenText(path);
        string str = string.Empty;
        string strTemp;

        // ReadLine strips each line ending and the loop adds a newline after every line, so the
        // output uses LF endings and ends with one.
        while ((strTemp = sr.ReadLine()) != null)
        {
            // A line is replaced only when it holds both the key name and "meta-data"; the whole
            // line, indentation included, becomes the new element.
            if (strTemp.Contains("UMENG_APPKEY") && strTemp.Contains("meta-data"))
            {
                // A null key concatenates as empty, giving android:value="".
                strTemp = "<meta-data android:name=\"UMENG_APPKEY\" android:value=\"" + umengAppKey + "\"/>";
            }
            if (strTemp.Contains("weixinAppID") && strTemp.Contains("meta-data"))
            {
                strTemp = "<meta-data android:name=\"weixinAppID\" android:value=\"" + weixinAppId + "\"/>";
            }
            if (strTemp.Contains("weixinAppSecret") && strTemp.Contains("meta-data"))
            {
                strTemp = "<meta-data android:name=\"weixinAppSecret\" android:value=\"" + weixinAppSecret + "\"/>";
            }
			// The QQ lines are left as they are when their value is null, unlike the lines above.
			if (strTemp.Contains("qqAppID") && strTemp.Contains("meta-data") && qqAppId != null )
			{
				strTemp = "<meta-data android:name=\"qqAppID\" android:value=\"" + qqAppId + "\"/>";
			}
			if (strTemp.Contains("qqAppSecret") && strTemp.Contains("meta-data") && qqAppSecret != null)
			{
				strTemp = "<meta-data android:name=\"qqAppSecret\" android:value=\"" + qqAppSecret + "\"/>";
			}
            // Any line with this attribute is reduced to the attribute alone. For example,
            // "LandscapeLeft" or "AutoRotation" becomes "landscape", "PortraitUpsideDown" becomes
            // "portrait", and a value holding neither word is written unchanged; the mapped value
            // also carries over to later matching lines.
            if (strTemp.Contains("android:screenOrientation"))
            {
                if (orientationStr.Contains("Landscape") || orientationStr.Contains("AutoRotation"))
                {
                    orientationStr = "landscape";
                }
                if (orientationStr.Contains("Portrait"))
                {
                    orientationStr = "portrait";
                }
                strTemp = "android:screenOrientation=\"" + orientationStr + "\"";
            }

            str += strTemp + "\n";
        }
        sr.Close();
        sr.Dispose();
        return str;
    }

    /// <summary>
    /// 读取IOS信息
    /// </summary>
    /// <param name="path">文件路径</param>
    /// <param name="umengAppKey">Umeng app key.</param>
    /// <param name="weixinAppId">Weixin app identifier.</param>
    /// <param name="weixinAppSecret">Weixin app secret.</param>
    /// <param name="qqAppId">qq app identifier.</param>
    /// <param name="qqAppSecret">qq app secret.</param>
    /// <param name="shareTitle">Share title.</param>
    /// <param name="shareUrl">Share URL.</param>
    /// <param name="adsMogoKey">Ads mogo key.</param>
    public static string readIOSFile(string path, string umengAppKey, string weixinAppId, string weixinAppSecret, string qqAppId, string qqAppSecret, string shareTitle, string shareUrl, string adsMogoKey)
    {
        string fileText = string.Empty;

        //使用流的形式读取  
        StreamReader sr = File.OpenText(path);
        string strTemp;
        while ((strTemp = sr.ReadLine()) != null)
        {
            // Each setting is replaced only when its value is non-null and non-empty, so a blank
            // field keeps the header's existing line. The match uses the name with its leading
            // asterisk.
            if (strTemp.Contains("*umengAppKey") && umengAppKey != null && umengAppKey != string.Empty)
            {
                strTemp = "NSString *umengAppKey = @\"" + umengAppKey + "\";";
            }
            if (strTemp.Contains("*weixinAppId") && weixinAppId != null && weixinAppId != string.Empty)
            {
                strTemp = "NSString *weixinAppId = @\"" + weixinAppId + "\";";
            }
            if (strTemp.Contains("*weixinAppSecret") && weixinAppSecret != null && weixinAppSecret != string.Empty)
            {
                strTemp = "NSString *weixinAppSecret = @\"" + weixinAppSecret + "\";";
            }
            if (strTemp.Contains("*qqAppId") && qqAppId != null && qqAppId != string.Empty)
            {
                strTemp = "NSString *qqAppId = @\"" + qqAppId + "\";";
            }
            if (strTemp.Contains("*qqAppSecret") && qqAppSecret != null && qqAppSecret != string.Empty)
            {
                strTemp = "NSString *qqAppSecret = @\"" + qqAppSecret + "\";";
            }
            if (strTemp.Contains("*shareTitle") && shareTitle != null && shareTitle != string.Empty)
            {
                strTemp = "NSString *shareTitle = @\"" + shareTitle + "\";";
            }
            if (strTemp.Contains("*shareUrl") && shareUrl != null && shareUrl != string.Empty)
            {
                strTemp = "NSString *shareUrl = @\"" + shareUrl + "\";";
            }
            // The header name is matched with a lowercase k, unlike the adsMogoKey parameter.
            if (strTemp.Contains("*adsMogokey") && adsMogoKey != null && adsMogoKey != string.Empty)
            {
                strTemp = "NSString *adsMogokey = @\"" + adsMogoKey + "\";";
            }
            fileText += strTemp + "\n";
        }
        sr.Close();
        sr.Dispose();

        return fileText;
    }

    /// <summary>
    /// 保存文件
    /// </summary>
    /// <param name="path">Path.</param>
    /// <param name="text">IOS info.</param>
    public static void saveFile(string path, string text)
    {
        //存档文件路径  
        StreamWriter swAddress = new StreamWriter(new FileStream(path, FileMode.Create, FileAccess.Write));
        swAddress.Write(text);
        swAddress.Flush();
        swAddress.Close();
    }
}
