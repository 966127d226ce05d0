// Stands in for the Helpshift support SDK (HelpshiftSdk): there is no support chat here, so its calls open nothing.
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
        }

        public void showSingleFAQ(string faqId, Dictionary<string, object> config)
        {
        }
    }
}
