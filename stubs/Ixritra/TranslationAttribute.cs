// Stand-in for the translation framework's class attribute: names the catalog and context of a
// class's user text. The stand-in translates nothing, so the attribute is only carried.
using System;

namespace Ixritra
{
    /// <summary>
    /// Catalog and context for translating a class's user text.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class TranslationAttribute : Attribute
    {
        public TranslationAttribute(string catalog, string context)
        {
            Catalog = catalog;
            Context = context;
        }

        public string Catalog { get; private set; }

        public string Context { get; private set; }
    }
}

namespace Ixritra.GX.Controls
{
    /// <summary>
    /// Catalog and context for translating a form's text.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class TranslationAttribute : Ixritra.TranslationAttribute
    {
        public TranslationAttribute(string catalog, string context) : base(catalog, context)
        {
        }
    }
}
