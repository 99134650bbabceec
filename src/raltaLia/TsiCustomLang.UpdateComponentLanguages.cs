/*
 * Walks the owner's components and, for each one exposing a "Properties" object, records the comma
 * text of every TStrings sub-property into FMultiLines as one delimited line keyed by component
 * name, "Properties" and sub-property name. Language components and dispatchers are skipped, as
 * are components listed in FDoNotList by name or by "!"-prefixed type name, and paths excluded in
 * FExProps. An existing entry is rewritten only for the active language, in design state, when the
 * text has changed; missing entries are appended.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using Borland.Vcl.Classes;
using Borland.Vcl.TypInfo;

namespace raltaLia
{
    public partial class TsiCustomLang
    {
        /// <summary>
        /// Bit tested against this component's ComponentState; when it is clear, existing
        /// FMultiLines entries are never rewritten.
        /// </summary>
        private const int CsDesigning = 16;

        /// <summary>
        /// Type-kind filter handed to TsiPropInfoList, both for the component and for its
        /// Properties object.
        /// </summary>
        private static readonly TTypeKinds ClassTypeKinds = (TTypeKinds)128;

        // Controls with ".Properties" property
        private void DefaultValuesFromText()
        {
            Component owner = TComponentHelper.get_Owner(this);
            // The one-character delimiter separates the key from the values and is also the suffix
            // used when matching existing lines.
            string delim = ((char)FLangDelim).ToString();
            int last = TComponentHelper.get_ComponentCount(owner) - 1;
            for (int i = 0; i <= last; i++)
            {
                Component component = TComponentHelper.get_Components(owner, i);
                // Language components and dispatchers are not themselves recorded.
                if (!((component is TsiCustomLang) || (component is TsiLangDispatcher)))
                {
                    string componentName = TComponentHelper.get_Name(component);
                    // The "!" prefix lets FDoNotList exclude a whole class by runtime type name as
                    // well as single components by name.
                    if ((FDoNotList.IndexOf(componentName) < 0) && (FDoNotList.IndexOf("!" + component.GetType().Name) < 0))
                    {
                        TsiPropInfoList propList = new TsiPropInfoList(component, ClassTypeKinds);
                        try
                        {
                            MemberInfo p = propList.Find("Properties");
                            if (p == null)
                            {
                                continue;
                            }
                            // A bare "Properties" entry in FExProps excludes the sub-object for
                            // every component.
                            if (FExProps.IndexOf("Properties") > -1)
                            {
                                continue;
                            }
                            // A null value, or one that is not a MarshalByRefObject, leaves
                            // nothing to list, so the component is skipped.
                            MarshalByRefObject o = Unit.siGetObjectProp(component, p) as MarshalByRefObject;
                            if (o == null)
                            {
                                continue;
                            }
                            TsiPropInfoList lst = new TsiPropInfoList(o, ClassTypeKinds);
                            try
                            {
                                for (int j = 0; j <= lst.Count - 1; j++)
                                {
                                    // Sub-properties whose value is not a TStrings cast to null
                                    // and are ignored.
                                    TStrings str = Unit.siGetObjectProp(o, lst[j]) as TStrings;
                                    if (str != null)
                                    {
                                        string propPath = "Properties." + lst[j].Name;
                                        // An excluded path is passed to RemoveSmartExcl with
                                        // stMultiLines instead of being recorded.
                                        if (FExProps.IndexOf(propPath) > -1)
                                        {
                                            RemoveSmartExcl(FMultiLines, componentName, propPath, TStringsType.stMultiLines);
                                        }
                                        else if (FSmartProps.IndexOf(componentName + ".Properties." + lst[j].Name) < 0)
                                        {
                                            string commaText = str.CommaText;
                                            string fullName = componentName + "." + p.Name + "." + lst[j].Name;
                                            int foundAt = -1;
                                            // Entries are matched on the full name followed by
                                            // the delimiter, so the first line starting with it
                                            // counts as found.
                                            for (int k = 0; k <= FMultiLines.Count - 1; k++)
                                            {
                                                string line = FMultiLines.get_Strings(k);
                                                if (line != null && line.StartsWith(fullName + delim, StringComparison.Ordinal))
                                                {
                                                    foundAt = k;
                                                    string existing = GetTextFromByIndex(FMultiLines, foundAt, false);
                                                    // The loop breaks without writing at run time, when
                                                    // the text is unchanged, or when the stored value is
                                                    // empty and the active language is not 1. For
                                                    // example, in design state with stored "A" and
                                                    // current "B", ReplaceStringValue writes "B" for
                                                    // FActLang.
                                                    if ((((int)TComponentHelper.get_ComponentState(this)) & CsDesigning) == 0
                                                        || (existing ?? "") == (commaText ?? "")
                                                        || (string.IsNullOrEmpty(existing) && FActLang != 1))
                                                    {
                                                        break;
                                                    }
                                                    ReplaceStringValue(FMultiLines, commaText, fullName, FActLang);
                                                    break;
                                                }
                                            }
                                            // foundAt is still -1 only when no line started with
                                            // the key plus delimiter.
                                            if (foundAt <= -1)
                                            {
                                                string firstValue = GetFirstStringValue(commaText);
                                                if (!string.IsNullOrEmpty(firstValue))
                                                {
                                                    // Only the part of the first value after its first
                                                    // delimiter follows the key.
                                                    FMultiLines.Add(fullName + delim + firstValue.Substring(firstValue.IndexOf(delim, StringComparison.Ordinal) + 1));
                                                }
                                                else if (!FAutoSkipEmpties || !string.IsNullOrEmpty(commaText))
                                                {
                                                    // The raw comma text is padded with one delimiter
                                                    // per language; with FNumLang 3 and "a,b" the line
                                                    // is key, delimiter, "a,b" and three delimiters.
                                                    // With FAutoSkipEmpties set and empty text, nothing
                                                    // is added.
                                                    for (int n = 1; n <= FNumLang; n++)
                                                    {
                                                        commaText += delim;
                                                    }
                                                    FMultiLines.Add(fullName + delim + commaText);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            finally
                            {
                                // Runs even when continue leaves the try, so the sub-object list
                                // is always released.
                                lst.Free();
                            }
                        }
                        finally
                        {
                            // Likewise releases the component's list on every path, including the
                            // early continues.
                            propList.Free();
                        }
                    }
                }
            }
        }
    }
}
