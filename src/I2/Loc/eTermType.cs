/*
 * Term kinds, namely Text and nine asset types, plus four spreadsheet update modes with None at 0.
 */
namespace I2.Loc
{
    public enum eTermType
    {
        Text,
        Font,
        Texture,
        AudioClip,
        GameObject,
        Sprite,
        Material,
        UIAtlas,
        UIFont,
        Object
    };

    public enum eSpreadsheetUpdateMode
    {
	    None,
	    Replace,
	    Merge,
	    AddNewTerms
    }
}
