/*
 * Holds the Java package prefix that the plugin kit puts before each Android class name.
 */
using UnityEngine;

public class SNPluginCONST
{
	public static string PLUGIN_PKG = "com.ratrodstudio.androidplugin";
}
