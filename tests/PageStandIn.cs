using System;
using System.Collections.Generic;
using System.Reflection;
using HarmonyLib;
using L.BrineLor.Controls;

namespace L.BrineLor.Tests
{
    /// <summary>
    /// The page's side of WebForm.ExJs while it lives, as the try harness has it (Mono's
    /// WebBrowser has no engine to run a script in): each script a form sends is kept in Scripts,
    /// and a read is answered by the function given ("" for null).
    /// </summary>
    sealed class PageStandIn : IDisposable
    {
        static PageStandIn current;
        readonly Harmony harmony = new Harmony("tests.page");
        readonly Func<string, object> answer;
        public readonly List<string> Scripts = new List<string>();

        public PageStandIn(Func<string, object> answer)
        {
            this.answer = answer;
            current = this;
            harmony.Patch(typeof(WebForm).GetMethod("ExJs", new[] { typeof(string) }), new HarmonyMethod(typeof(PageStandIn).GetMethod("ExJs", BindingFlags.Static | BindingFlags.NonPublic)));
        }

        static bool ExJs(string js, ref object __result)
        {
            current.Scripts.Add(js);
            __result = current.answer(js) ?? "";
            return false;
        }

        public void Dispose()
        {
            harmony.UnpatchAll(harmony.Id);
            current = null;
        }
    }
}
