using static Layout;

/// <summary>
/// SceneLoading: the loading screen and its jumping armature.
/// </summary>
public static class LoadingScene
{
    public static void Build()
    {
        Shared();
        SceneLoadingCtrl ctrl = Obj("Loading", Obj("Canvas").transform).AddComponent<SceneLoadingCtrl>();
        Set(ctrl, "_bone", Armature(Obj("Jump", ctrl.transform), "Jump"));
    }
}
