/*
 * Holds the app's bundle identifier as a read-only static string.
 */
using UnityEngine;


public class BundleVersion {

    public static readonly string bundleIdentifier = "com.NorbeBex.JustBounce";

}
