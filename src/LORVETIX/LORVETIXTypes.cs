/*
 * Declares the completion delegates, environment and request enumerations, and data contracts of
 * the LORVETIX client. Most delegates deliver their result as a string-keyed dictionary of
 * objects. ICreateOrUpdate and IGAPISerializable exchange data in that same dictionary shape.
 * IEnvironment exposes a set of service URLs.
 */
using System.Collections.Generic;

namespace LORVETIX
{
    public delegate void LORVETIXAchievementsHandler(object list);
    public delegate void LORVETIXCompleteHandler();
    public delegate void LORVETIXDataCompleteHandler(Dictionary<string, object> data);
    public delegate void LORVETIXHighscoresCompleteHandler(Dictionary<string, object> entryData);
    public delegate void GAPIJSCompleteHandler(Dictionary<string, object> data);
    public delegate void LORVETIXRequestCompleteCallback(Dictionary<string, object> data);
    /// <summary>
    /// Unlike the other delegates, this one passes the entry object itself plus a string named
    /// from, not a dictionary.
    /// </summary>
    public delegate void LORVETIXUserStorageCompleteHandler(ICreateOrUpdate entry, string from);

    public enum LORVETIXEnvironmentType
    {
        EXTDEV,
        INTEGRATION,
        LIVE,
        SANDBOX,
        STAGING,
        TEST,
    }

    public enum LORVETIXRequestMethod
    {
        GET,
        POST,
    }

    public enum LORVETIXRequestType
    {
        LORVETIX,
        LORVETIX_HTTPS,
        LORVETIX_SECURE,
        LORVETIX_TALKBACK,
        ISTATS,
        SLAPI,
    }

    public interface ICreateOrUpdate
    {
        Dictionary<string, object> GetPayload();
        bool Validate();
        Dictionary<string, object> GetData();
    }

    public interface IEnvironment
    {
        string GetBaseUrl();
        string GetSecureBaseUrl();
        string GetSlUrl();
        string GetBaseSslUrl();
        string GetTalkbackUrl();
        string GetStatsUrl();
        string GetStaticUrl();
        string GetSigninUrl();
    }

    /// <summary>
    /// Pairs conversion to a string-keyed dictionary with loading from one, the shape the
    /// completion delegates above deliver.
    /// </summary>
    public interface IGAPISerializable
    {
        Dictionary<string, object> ConvertToDictionary();
        void LoadFromDictionary(Dictionary<string, object> data);
    }
}
