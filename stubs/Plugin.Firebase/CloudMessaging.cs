// Stand-in for Plugin.Firebase's cloud messaging: the device's push token, made once at random and kept in the app's data folder.
using System.Security.Cryptography;
using Microsoft.Maui.Storage;

namespace Plugin.Firebase.CloudMessaging;

public static class CrossFirebaseCloudMessaging
{
    public static FirebaseCloudMessaging Current { get; } = new();
}

public sealed class FirebaseCloudMessaging
{
    /// <summary>The device has the services push needs: nothing to fix.</summary>
    public Task CheckIfValidAsync() => Task.CompletedTask;

    public Task<string> GetTokenAsync()
    {
        var file = Path.Combine(FileSystem.AppDataDirectory, "firebase-token.txt");
        if (!File.Exists(file)) File.WriteAllText(file, $"{Random(16)}:APA91b{Random(96)}");
        return Task.FromResult(File.ReadAllText(file));
    }

    static string Random(int bytes) => Convert.ToBase64String(RandomNumberGenerator.GetBytes(bytes)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
}
