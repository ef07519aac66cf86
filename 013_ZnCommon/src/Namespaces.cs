// 只被引用的命名空间
namespace ZnCommon.ZnControl { }
namespace ZnCommon.ZnClass.InterfaceClass { }
