// Stands in for the Helpshift support SDK (HelpshiftSdk): there is no support chat here, so its calls open nothing, and say so.
using System.Collections.Generic;

namespace Helpshift
{
    public class HelpshiftSdk
    {
        private static readonly HelpshiftSdk _instance = new HelpshiftSdk();

        public static HelpshiftSdk getInstance()
        {
            return _instance;
        }

        public void showFAQs()
        {
            UnityEngine.Debug.Log("Support chat: there is none here, so the FAQs open nothing");
        }

        public void showSingleFAQ(string faqId, Dictionary<string, object> config)
        {
            UnityEngine.Debug.Log("Support chat: there is none here, so FAQ " + faqId + " opens nothing");
        }
    }
}
