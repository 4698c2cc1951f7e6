/*
 * Namespaces that some scripts import but take nothing from, declared here so that their using
 * directives resolve.
 */
namespace Doozy.Engine { }
namespace Doozy.Engine.UI { }
namespace Handlers { }
namespace RangerAssets { }
namespace Com.ranger { }
namespace Com.ranger.writable { }
