namespace EduUtils.Sound
{
    /// <summary>
    /// The groups a sound is added under.
    /// </summary>
    public static class SoundTypes
    {
        public const string SFX = "SFX";
        public const string VOICE = "VOICE";
    }
}
