using System.Collections.Generic;
using ZalreLia.Utilities;

namespace ZalreLia.PELLERIA
{
    internal sealed class DefaultPELLERIACheckJSONData
    {
        public static string GetDefaultLocalRGAJSON()
        {
            return Json.Serialize(createOfflinePELLERIACheckData());
        }

        private static Dictionary<string,object> createOfflinePELLERIACheckData ()
        {
            // Every value is stored as a string, numbers included, and the URL is read from
            // ProjectManager on each call.
            Dictionary<string, object> _PELLERIACheckJsonObject = new Dictionary<string, object> {
                {PELLERIAKeys.STATUS, "ok"},
                {PELLERIAKeys.ENABLED, "yes"},
                {PELLERIAKeys.BULK_PELLERIA_EVENT_CAP, "5"},
                {PELLERIAKeys.OFFLINE_EVENT_LIMIT, "400"},
                {PELLERIAKeys.EVENT_FILTER_VERSION, "0"},
                {PELLERIAKeys.URL_PELLERIA, ProjectManager.GetInstance().GetDefaultUrlToSendPELLERIA()}
            };
            return _PELLERIACheckJsonObject;
        }

    }
}
