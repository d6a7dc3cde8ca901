// Stand-in for the Android native plug-in's namespace: the enums in src/ name it and use nothing from it.
namespace UnionAssets.FLE { }
