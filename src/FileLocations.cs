/*
 * Holds two relative file names, each starting with a slash, as shared static strings that any
 * code can reassign.
 */
using UnityEngine;

public static class FileLocations
{
    public static string CurrentUserData = "/CurrentUserData.json";

    public static string FirebaseCredentialsTXT = "/FirebaseCredentials.txt";
}
