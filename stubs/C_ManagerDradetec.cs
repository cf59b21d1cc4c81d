// Stand-in for the maker's ad and store-link manager: there is no ad network here, so an
// interstitial is only logged; the links open placeholder addresses.
using UnityEngine;

/// <summary>
/// Реклама и ссылки на магазин и сайт.
/// </summary>
public class C_ManagerDradetec
{
    /// <summary>
    /// Адрес страницы игры в магазине.
    /// </summary>
    public static string storeUrl = "https://store.invalid/app";

    /// <summary>
    /// Адрес сайта разработчика.
    /// </summary>
    public static string siteUrl = "https://maker.invalid";

    public static void f_InterShow() => Debug.Log("ad: an interstitial would show");

    public static void f_GoTo_Google() => Application.OpenURL(storeUrl);

    public static void f_GoTo_DradetecSite() => Application.OpenURL(siteUrl);

    public static void f_QuitExitTry() => Application.Quit();
}
