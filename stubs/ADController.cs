// Stand-in for the game's ad service, which is not rebuilt: it shows nothing and counts the ads asked for.
public static class ADController {
    public static int shown;

    public static void ShowAD0809() => shown++;
}
