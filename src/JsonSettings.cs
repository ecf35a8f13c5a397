using Newtonsoft.Json;

namespace CoC_Bot
{
    internal static class JsonSettings
    {
        /// <summary>
        ///     The serializer settings for the configuration files
        /// </summary>
        internal static readonly JsonSerializerSettings Settings = new JsonSerializerSettings();
    }
}
