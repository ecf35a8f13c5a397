// Stand-in for the sign-in service. It is not rebuilt here and always refuses: no key, setting or
// date lets a start pass it.

// ReSharper disable once CheckNamespace
public static class SignInService
{
    /// <summary>
    ///     Asks the service whether this user is signed in: always no
    /// </summary>
    public static bool IsSignedIn() =>
        false;
}
