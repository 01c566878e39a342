// Namespaces that files name only in using directives and take nothing from. An empty declaration
// is enough for the using to compile.

namespace RallaLia.Event { }
namespace RallaLia.Logger { }
namespace RallaLia.Module.NotificationCenter { }
namespace RallaLia.SystemMsg.UI { }
namespace RallaLia.UIController { }
namespace RallaLia.VRPlayer { }
namespace Mivetix.Common { }
namespace Mivetix.DataLocalize { }
namespace Mivetix.Models { }
namespace Mivetix.VRStoreSDK { }
namespace VR_MANAGER_H5 { }
namespace com.util { }
namespace cn.mivetix.moudle.youme.audio { }
namespace rallalia.module.view { }

// Outside libraries that files name only in using directives (Protocol Buffers, a danmaku library), no type taken.
namespace Google.ProtocolBuffers.DescriptorProtos { }
namespace DanmakuCore.DFM { }
namespace SoccerVR.MiniJSON { }
