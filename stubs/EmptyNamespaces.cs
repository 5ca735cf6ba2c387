// Stand-in for the outside packages that src names only in `using` lines (audio, haptics, utility and store
// plug-ins): their namespaces, empty. Compiled into src's assembly too, since an empty namespace leaves no metadata.
namespace DarkTonic.MasterAudio { }
namespace MoreMountains.NiceVibrations { }
namespace Com.TorveNor.uChallenge { }
namespace Com.TorveNor.uChallenge.Collections { }
namespace Purchasing { }
