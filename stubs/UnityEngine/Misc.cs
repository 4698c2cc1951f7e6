/*
 * Stand-in for Unity namespaces that the game imports without naming a type from them (not
 * Unity's code). A namespace reaches another assembly only through a type, hence the empty ones.
 */
namespace UnityEngine.Networking { internal static class Namespace { } }
namespace UnityEngine.SocialPlatforms { internal static class Namespace { } }
