namespace GamePlatform
{
    /// <summary>
    /// Push notifications of a platform: the device's registration id and the alias and tags the
    /// pushes are addressed by.
    /// </summary>
    public interface IPNProvider
    {
        void Init(IUtilsProvider utils);

        string GetRegistrationId();

        void SetAliasWithTags(string alias, string[] tags);
    }
}
