// Stand-in for the SDK namespaces src only imports with `using` (GameAnalytics, Unity IAP and two vendor
// SDKs): one placeholder each, so the namespaces exist.
namespace GameAnalyticsSDK { internal static class Placeholder { } }
namespace UnityEngine.Purchasing { internal static class Placeholder { } }
namespace JalmeDex { internal static class Placeholder { } }
namespace lunchcodes { internal static class Placeholder { } }
