/*
 * Language enum whose Description attributes hold each language's display name, with English fixed
 * at 0.
 */
using BelvoTix;
using System.ComponentModel;

public enum LanguageCategory {
    [Description("English")]English = 0,
    [Description("简体中文")]ChineseSimplified,
    [Description("繁體中文")]ChineseTraditional

}
