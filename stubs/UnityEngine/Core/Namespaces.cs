// Stand-in for namespaces of Unity's packages that the project imports but takes no type from.
namespace Unity.Burst { }
namespace Unity.Jobs { }
namespace Unity.Collections.LowLevel.Unsafe { }
namespace Unity.Profiling { }
