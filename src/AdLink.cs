/*
 * Serializable record holding an ad's link, store link, type and app name.
 */
using System;

[Serializable]
public class AdLink
{
	public string link;
	public string storeLink;
	public string adType;
	public string advertisedAppName;
}
