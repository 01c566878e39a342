/*
 * Plain data holder for one app entry, with text fields for display and download, an integer
 * download state and a numeric recent-open time.
 */
using System;

public class AppBrief
{
    public string Title;
    public string Id;
    public string Score;
    public string ImgUrl;
    public string PackageName;
    public string Version;
    public string Size;
    public string Content;
    public string DownloadLink;
    public int DownloadState;
    public string SceneName;
    public string Icon;

    public long RecentOpenTime;
}
