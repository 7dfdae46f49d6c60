// Stand-in for FairyGUI's UIPackage (library not available here): reads a view package from Res/<name>.xml and builds fresh object trees from it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml.Linq;
using UnityEngine;

namespace FairyGUI
{
    // The file: <package><component name=".." [extention="Button"] [size="w,h"] [mode="Check"]>
    //   <displayList> text|button|component|list|loader|image|graph elements </displayList>
    //   <transition name=".." [duration="seconds"]/> ... </component> ... </package>
    public class UIPackage
    {
        static readonly Dictionary<string, UIPackage> packages = new Dictionary<string, UIPackage>();

        readonly Dictionary<string, XElement> components = new Dictionary<string, XElement>();

        readonly string name;

        static UIPackage()
        {
            Engine.OnReset += packages.Clear;
        }

        UIPackage(string name)
        {
            this.name = name;
        }

        // Loads Res/<name>.xml beside the program once; later calls return the loaded package.
        public static UIPackage AddPackage(string name)
        {
            if (packages.TryGetValue(name, out var pkg)) return pkg;
            // This reads XML beside the program, where FairyGUI loads the package's published
            // binary data through Unity's Resources.
            var doc = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Res", name + ".xml"));
            pkg = new UIPackage(name);
            foreach (var c in doc.Root.Elements("component"))
                pkg.components[(string)c.Attribute("name")] = c;
            packages[name] = pkg;
            return pkg;
        }

        // A new instance of the component, named after it; null when the package or component is unknown.
        public static GObject CreateObject(string pkgName, string resName)
        {
            if (!packages.TryGetValue(pkgName, out var pkg) || !pkg.components.TryGetValue(resName, out var def))
                return null;
            var com = pkg.NewComponent(def);
            com.name = resName;
            pkg.Fill(com, def);
            return com;
        }

        // url: "ui://<package>/<component>".
        public static GObject CreateObjectFromURL(string url)
        {
            if (url == null || !url.StartsWith("ui://")) return null;
            var parts = url.Substring(5).Split('/');
            return parts.Length == 2 ? CreateObject(parts[0], parts[1]) : null;
        }

        /// <summary>
        /// Only the Button extension gets its own class here; FairyGUI also builds labels, progress
        /// bars, sliders, combo boxes and scroll bars from their extensions, which this gives as
        /// plain components.
        /// </summary>
        GComponent NewComponent(XElement def) =>
            (string)def.Attribute("extention") == "Button" ? new GButton() : new GComponent();

        XElement Definition(string resName)
        {
            if (components.TryGetValue(resName, out var def)) return def;
            throw new InvalidDataException($"{name}.xml: no component named '{resName}'");
        }

        // Gives com the size, mode, children and transitions of the component definition.
        void Fill(GComponent com, XElement def)
        {
            ApplyCommon(com, def);
            var list = def.Element("displayList");
            if (list != null)
                foreach (var el in list.Elements()) com.AddChild(NewChild(el));
            foreach (var t in def.Elements("transition"))
            {
                var duration = (string)t.Attribute("duration");
                // Each transition here is only a name and a length, 0.3 seconds when none is
                // given, while FairyGUI's transitions play timed keyframes on the component's
                // children.
                com.transitions.Add(new Transition((string)t.Attribute("name"),
                    duration == null ? 0.3f : float.Parse(duration, CultureInfo.InvariantCulture)));
            }
        }

        GObject NewChild(XElement el)
        {
            var src = (string)el.Attribute("src");
            var srcDef = src == null ? null : Definition(src);
            GObject obj;
            switch (el.Name.LocalName)
            {
                case "text": obj = new GTextField(); break;
                case "button": obj = new GButton(); break;
                case "component": obj = srcDef == null ? new GComponent() : NewComponent(srcDef); break;
                case "list": obj = new GList(); break;
                case "loader": obj = new GLoader(); break;
                case "image": obj = new GImage(); break;
                case "graph": obj = new GGraph(); break;
                default: throw new InvalidDataException($"{name}.xml: unknown element <{el.Name}>");
            }
            if (srcDef != null && obj is GComponent com) Fill(com, srcDef);
            ApplyCommon(obj, el);
            return obj;
        }

        static void ApplyCommon(GObject obj, XElement el)
        {
            foreach (var a in el.Attributes())
            {
                var v = a.Value;
                switch (a.Name.LocalName)
                {
                    case "name": obj.name = v; break;
                    case "visible": obj.visible = v != "false"; break;
                    case "touchable": obj.touchable = v != "false"; break;
                    case "xy": var xy = Pair(v); obj.SetXY(xy.x, xy.y); break;
                    case "size": var size = Pair(v); obj.SetSize(size.x, size.y); break;
                }
            }
            switch (obj)
            {
                case GTextField text when el.Attribute("text") != null:
                    text.text = (string)el.Attribute("text");
                    break;
                case GButton button:
                    if (el.Attribute("title") != null) button.title = (string)el.Attribute("title");
                    if (el.Attribute("icon") != null) button.icon = (string)el.Attribute("icon");
                    if (el.Attribute("selected") != null) button.selected = (string)el.Attribute("selected") == "true";
                    if (el.Attribute("mode") != null) button.mode = (string)el.Attribute("mode") == "Check" ? ButtonMode.Check : ButtonMode.Common;
                    break;
                case GLoader loader when el.Attribute("url") != null:
                    loader.url = (string)el.Attribute("url");
                    break;
                case GList list:
                    list.defaultItem = (string)el.Attribute("defaultItem");
                    break;
            }
        }

        static Vector2 Pair(string v)
        {
            var p = v.Split(',');
            return new Vector2(float.Parse(p[0], CultureInfo.InvariantCulture), float.Parse(p[1], CultureInfo.InvariantCulture));
        }
    }
}
