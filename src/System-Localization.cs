using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;
using UnityEngine.Localization.SmartFormat;
using UnityEngine.Localization.SmartFormat.PersistentVariables;
using UnityEngine.Localization.Tables;
using UnityEngine.UI;
using Logger = DemiLib.Logger;

// Localization Extensions
public static class LocalizationExtensions {

	#region Constants
	public const string HEX_COLOR_POSITIVE = "#00AC4DFF";
	public const string HEX_COLOR_WARNING = "#CCB800FF";
	public const string HEX_COLOR_NEGATIVE = "#EC1E24FF";
	/// <summary>
	/// $1 is the text captured between the custom tags, so only the inner text survives, wrapped in
	/// a TMPro colour tag. Example: "&lt;positive&gt;Ready&lt;/positive&gt;" becomes
	/// "&lt;color=#00AC4DFF&gt;Ready&lt;/color&gt;".
	/// </summary>
	public static readonly string POSITIVE_FORMAT = "<color=" + HEX_COLOR_POSITIVE + ">$1</color>";
	public static readonly string WARNING_FORMAT = "<color=" + HEX_COLOR_WARNING + ">$1</color>";
	public static readonly string NEGATIVE_FORMAT = "<color=" + HEX_COLOR_NEGATIVE + ">$1</color>";
	public const string EMPHASIZE_FORMAT = "<color=#FFD700>$1</color>";
	/// <summary>
	/// The lazy (.*?) makes two tags on one line match separately, instead of one match running
	/// from the first opening tag to the last closing tag.
	/// </summary>
	public const string KEY_BIND_PATTERN = "<keybind>(.*?)<\\/keybind>";
	public const string KEY_BIND_SINGLE_PATTERN = "<keybindsingle>(.*?)<\\/keybindsingle>";
	public const string KEY_LABEL_PATTERN = "<keylabel>(.*?)<\\/keylabel>";
	public const string KEY_BIND_DISLAY_LIST_PATH = "DataTables/SettingsControlKeybindDisplayList";
	public const string KEY_BIND_CONCAT_SEPARATOR = " / ";
	/// <summary>
	/// Group 1 is the override value, groups 2 and 4 are the inner tag names, and group 3 is the
	/// ';' separated action list used on gamepad.
	/// </summary>
	public const string GAMEPAD_OVERRIDE_KEYBIND_PATTERN = "<gamepadoverride=(.*?)><(.*?)>(.*?)<(.*?)><\\/gamepadoverride>";
	public const string GAMEPAD_OVERRIDE_TEXT_PATTERN = "<gamepadoverride=(.*?)>(.*?)<\\/gamepadoverride>";
	public const string GAMEPAD_IGNORE_PATTERN = "<gamepadignore>(.*?)<\\/gamepadignore>";
	/// <summary>
	/// Keys have the form "entry:table", for example "Play:UI". The values are already tag-replaced
	/// results from GetLocalized.
	/// </summary>
	public static Dictionary<string, string> LocalizationStringCache;
	public static readonly Regex AnyTagRegex;
	#endregion
	#region Replace Text
	/// <summary>
	/// This method replaces the custom <emphasize> tags in a given string with their respective emphasizing format.
	/// </summary>
	/// <param name="text"> The string containing the tags to be replaced. </param>
	/// <returns> The string with replaced tags. </returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static string ReplaceEmphasizingTags( string text ){
		return Regex.Replace( text, "<emphasize>(.*?)</emphasize>", EMPHASIZE_FORMAT );
	}
	/// <summary>
	/// This method replaces the custom <positive> tags in a given string with their respective positive format.
	/// </summary>
	/// <param name="text"> The string containing the tags to be replaced. </param>
	/// <returns> The string with replaced tags. </returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static string ReplacePositiveTags( string text ){
		return Regex.Replace( text, "<positive>(.*?)</positive>", POSITIVE_FORMAT );
	}
	/// <summary>
	/// This method replaces the custom <warning> tags in a given string with their respective warning format.
	/// </summary>
	/// <param name="text"> The string containing the tags to be replaced. </param>
	/// <returns> The string with replaced tags. </returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static string ReplaceWarningTags( string text ){
		return Regex.Replace( text, "<warning>(.*?)</warning>", WARNING_FORMAT );
	}
	/// <summary>
	/// This method replaces the custom <negative> tags in a given string with their respective negative format.
	/// </summary>
	/// <param name="text"> The string containing the tags to be replaced. </param>
	/// <returns> The string with replaced tags. </returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static string ReplaceNegativeTags( string text ){
		return Regex.Replace( text, "<negative>(.*?)</negative>", NEGATIVE_FORMAT );
	}
	/// <summary>
	/// This method replaces the custom <gamepadIgnore> tags in a given string and removes them from the text.
	/// </summary>
	/// <param name="text"> The string containing the tags to be replaced. </param>
	/// <returns> The string with replaced tags. </returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static string ReplaceGamepadIgnoreTags( string text ) {
		// The whole tag is removed on gamepad. On any other device only the tag markers go and the
		// inner text stays.
		return Regex.Replace(text, GAMEPAD_IGNORE_PATTERN, ReplaceGamepadIgnore);
	}
	/// <summary>
	/// This method replaces the custom <gamepadoverride> tags in a given string with their respective format for gamepad compatiblity.
	/// </summary>
	/// <param name="text"> The string containing the tags to be replaced. </param>
	/// <returns> The string with replaced tags. </returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static string ReplaceGamepadOverrideTags( string text ) {
		// This pass must come first, because the text pattern also matches these tags and would
		// consume them as plain text.
		text = Regex.Replace(text, GAMEPAD_OVERRIDE_KEYBIND_PATTERN, ApplyGamepadKeybindOverride);
		text = Regex.Replace(text, GAMEPAD_OVERRIDE_TEXT_PATTERN, ApplyGamepadTextOverride);
		return text;
	}
	/// <summary>
	/// This method replaces the custom <keybind> tags in a given string with specified actions. If multiple actions are specified then all matches are concatenated.
	/// Key bindings are received from the in-game controls and input action assets.
	/// </summary>
	/// <param name="text"> The string containing the tags to be replaced. </param>
	/// <returns> The string with replaced tags. </returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static string ReplaceKeyBindTags(string text ) {
		return Regex.Replace( text, KEY_BIND_PATTERN, FetchAllKeyBinds );
	}
	/// <summary>
	/// This method replaces the custom <keybind> tags in a given string with specified actions. If multiple actions are specified then only the first match will be used.
	/// Key bindings are received from the in-game controls and input action assets.
	/// </summary>
	/// <param name="text"> The string containing the tags to be replaced. </param>
	/// <returns> The string with replaced tags. </returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static string ReplaceKeyBindSingleTags( string text ){
		return Regex.Replace( text, KEY_BIND_SINGLE_PATTERN, FetchFirstKeyBind );
	}
	/// <summary>
	/// This method replaces the custom <keylabel> tags in a given string with specified action names.
	/// Key labels are received from a key binding list LocalizedAssetTable.
	/// </summary>
	/// <param name="text"> The string containing the tags to be replaced. </param>
	/// <returns> The string with replaced tags. </returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static string ReplaceKeyLabelTags(string text ){
		return Regex.Replace( text, KEY_LABEL_PATTERN, ProcessKeyLabel );
	}
	#endregion
    #region String Util

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static string TryGetLocalizedString( this LocalizedString localizedString ){
		return localizedString.GetLocalizedString();
	}
	/// <summary>
	/// This method replaces all custom tags in given text using a series of regular expressions.
	/// </summary>
	/// <param name="text"> The string with custom tags to be replaced. </param>
	/// <returns> The string with custom tags replaced. </returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static string ReplaceTagsInString( this string text ){
		// Null or blank input returns an empty string, never null.
		if(string.IsNullOrWhiteSpace(text))
			return string.Empty;

		// "StringTable:UI/Play" looks up entry "Play" in table "UI". Without exactly one '/', the
		// prefix is still stripped and the rest is used as literal text.
		if(text.StartsWith("StringTable:")){
			text = text.Substring("StringTable:".Length);
			string[] split = text.Split('/');
			if(split.Length == 2){
				text = split[1].GetLocalized(split[0]);
			}
		}

		// The gamepad passes run before the keybind and colour passes. Text they remove is never
		// expanded, and tags they emit are still handled by the passes after them.
		text = ReplaceGamepadIgnoreTags(text);
		text = ReplaceGamepadOverrideTags(text);
		text = ReplaceKeyBindTags( text );
		text = ReplaceKeyBindSingleTags( text );
		text = ReplaceKeyLabelTags( text );
		text = ReplaceEmphasizingTags( text );
		text = ReplacePositiveTags( text );
		text = ReplaceWarningTags( text );
		text = ReplaceNegativeTags( text );

		return text;
	}
	/// <summary>
	/// This method removes a tag from a given string.
	/// </summary>
	/// <param name="input"> The string to remove a tag from. </param>
	/// <param name="tagToRemove"> The tag to be removed from the string. </param>
	/// <returns> The string with the tag removed. </returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static string RemoveTag( this string input, string tagToRemove ){
		if(string.IsNullOrEmpty( input ) || string.IsNullOrEmpty( tagToRemove ))
			return input;
		
		// The tag name goes into the pattern unescaped, so regex syntax in it works as regex.
		// "icon" removes "<icon>" and "</icon>" but not a tag with attributes such as "<icon=a>".
		string pattern = $"</?{tagToRemove}>";
		return Regex.Replace( input, pattern, string.Empty );
	}
	/// <summary>
	/// This method removes all tags from a given string.
	/// </summary>
	/// <param name="input"> The string to remove a tag from. </param>
	/// <returns> The string with the tag removed. </returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static string RemoveAllTags( this string input ){
		// The pattern text of AnyTagRegex is used as the tag name and ends up wrapped in "</?" and
		// ">".
		return RemoveTag( input, AnyTagRegex.ToString() );
	}
	#endregion
    #region Emphasized Text
	/// <summary>
	/// Returns the value of a <see cref="StringTableEntry"/>, wrapped in its emphasized font when a special font set is in use.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static string TryGetEmphasizedLocalizedString( this StringTableEntry stringTableEntry ) {
		// The emphasis font is used only when the selected locale has a special font set. Entries
		// without TextEmphasisMetadata come back unwrapped.
		if(LocalizationFonts.Instance.IsUsingSpecialFontSet()){
			TextEmphasisMetadata emphasisData = stringTableEntry.SharedEntry.Metadata.GetMetadata<TextEmphasisMetadata>();
			bool exists = emphasisData != null;
			return exists ? $"<font=\"{emphasisData.EmphasizedFontName}\">{stringTableEntry.Value}</font>" : stringTableEntry.Value;
		}
		else{
			return stringTableEntry.Value;
		}
	}
	#endregion
    #region Tag Replace Methods
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static string ReplaceGamepadIgnore(Match match) {
		return CGInput.ActiveDevice == CGInput.InputDevice.Gamepad ? string.Empty : match.Groups[1].Value;
	}
	/// <summary> Fetches first valid keybind for the given action and returns. Output is wrapped in TMPro rich text by default for <color> and <sprite> tags as well. Use <noformat> to disable this behaviour. </summary>
	/// <returns> The keybind by itself with no text, no concatenation. </returns> 
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static string ApplyGamepadKeybindOverride(Match match) {
		// Only the Keyboard device returns group 2 unchanged. Every other device, Mouse included,
		// shows just the first binding of the group 3 actions.
		if(CGInput.ActiveDevice == CGInput.InputDevice.Keyboard) return FetchDirect(match);
		string action = match.Groups[3].Value;
		string output = GetAllKeyBindsForActions(action, true);
		// The binding text is run through ReplaceKeyBindTags again, so keybind tags inside it are
		// expanded too.
		return ReplaceKeyBindTags(output);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static string ApplyGamepadTextOverride(Match match) {
		if (CGInput.ActiveDevice == CGInput.InputDevice.Keyboard) return FetchDirect(match);
		return match.Groups[1].Value;
	}
	 
	/// <summary>
	/// Fetches all valid keybinds for the given action and returns a concatenated result. Output is wrapped in TMPro rich text by default for <color> and <sprite> tags as well. Use <noformat> to disable this behaviour. 
	/// </summary>
	/// <param name="match"> Provides the data for key binds. </param>
	/// <returns> The concatenated for each action with the defined separator for multiple actions. Example: 'Attack / Select / Build' </returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static string FetchAllKeyBinds( Match match ){
		// Group 1 may hold several actions separated by ';'.
		string action = match.Groups[1].Value;
		string output = GetAllKeyBindsForActions(action);
		return ReplaceKeyBindTags(output);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static string FetchDirect(Match match) {
		return match.Groups[2].Value;
	}

	/// <summary>
	/// Fetches first valid keybind for the given action and returns. Output is wrapped in TMPro rich text by default for <color> and <sprite> tags as well. Use <noformat> to disable this behaviour. 
	/// </summary>
	/// <param name="match"> Provides the data for key binds. </param>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static string FetchFirstKeyBind(Match match){
		string action = match.Groups[1].Value;
		string output = GetAllKeyBindsForActions(action, true);
		return ReplaceKeyBindTags(output);
	}
	
	/// <summary>
	/// Processes a KeyLabel match, and outputs the formatted contents. Multiple options are separated by the separator in the const string.
	/// </summary>
	/// <returns> The concatenated display names of the inputted action, separated by the defined separator. If the input action is not found, just outputs the action's string value. </returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static string ProcessKeyLabel( Match match ){
		string output = string.Empty;
		// Blank items are skipped. A known action appends its OverrideText. An action with no
		// asset replaces everything gathered so far with its own name. Example with both found:
		// "Jump;Fire" gives "<Jump text> / <Fire text>".
		string[] keyWordList = match.Groups[1].ToString().Split(';');
		for(int i = 0; i < keyWordList.Length; i++){
			if(string.IsNullOrWhiteSpace(keyWordList[i]))
				continue;

			string keyWord = keyWordList[i];
			ActionAssetReference asset = ControlActionList.Actions[keyWord];
			
			if(!string.IsNullOrWhiteSpace(keyWord)){
				if(asset == null)
					output = keyWord;
				else
					output += asset.OverrideText;
			}
			else
				output = keyWord;

			if(i != keyWordList.Length - 1)
				output += KEY_BIND_CONCAT_SEPARATOR;
		}
		return output;
	}
	#endregion
    #region KeyBinding Methods
	/// <summary> A Dictionary containing the broad and narrow binding control paths for each action value. </summary>
	public static Dictionary<string, Tuple<string, string>> _bindingControlPaths;
    [MethodImpl(MethodImplOptions.NoInlining)]
	public static string GetAllKeyBindsForActions(string actions, bool returnFirst = false){
		// Each binding is padded with a space on both sides. Two bindings E and F give " E  /  F
		// ". With returnFirst, only the first binding of each action is used.
		string[] keyActionList = actions.Split(';');
		string outputText = string.Empty;

		for(int i = 0; i < keyActionList.Length; i++){
			if(string.IsNullOrWhiteSpace(keyActionList[i]))
				continue;

			List<string> keys = GetKeyBindsForAction(keyActionList[i]); 
			if(keys != null && keys.Count > 0){
				for(int j = 0; j < keys.Count; j++){
					string textToAppend = $" {keys[j]} ";
					outputText = outputText += textToAppend;
					if(returnFirst)
						break;

					if(j != keys.Count - 1 && !returnFirst)
						outputText += KEY_BIND_CONCAT_SEPARATOR;
					continue;
				}
			} else {
				// If an action has no bindings, a separator is added when text already exists. If
				// it is the first one, its NoKeybindValue is returned at once and later actions
				// are ignored.
				if(outputText != null && outputText.Length > 0){
					if(i != keyActionList.Length - 1)
						outputText += KEY_BIND_CONCAT_SEPARATOR;

					continue;
				} else {
					string noKeyBindValue = ControlActionList.Actions[keyActionList[i]].NoKeybindValue;
					outputText = outputText += noKeyBindValue;
					return outputText;
				}
			}
		}
		return outputText;
	}
	/// <summary>
	/// Given an action's name, returns its key binds for the device currently in use.
	/// </summary>
	/// <param name="key">The action name documented in the ActionAssetReference's OverrideText. </param>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static List<string> GetKeyBindsForAction(string key){
		List<string> keys = new List<string>();
		string keyBindActionValue = ControlActionList.Actions[key].CurrentValue.ToString();
		// An unmapped action yields an empty list, which sends the caller to its no-binding
		// branch.
		if(!_bindingControlPaths.ContainsKey(keyBindActionValue))
			return keys;

		string bindingControlPathBroad = _bindingControlPaths[keyBindActionValue].Item1;
		string bindingControlPathNarrow = _bindingControlPaths[keyBindActionValue].Item2;

		// Mobile with a mouse, or a keyboard action bound to a mouse control, always shows a
		// single touch icon. The name is prefixed by the INPUT table's "noFormat" entry.
		if(
			(CGInput.IsMobileEnvironment && CGInput.ActiveDevice == CGInput.InputDevice.Mouse) ||
			(bindingControlPathBroad.Equals("<Keyboard>") && bindingControlPathNarrow.Contains("<Mouse>/"))
		){
			keys.Add("noFormat".GetLocalized("INPUT") + "touchMbl");
			return keys;
		}
		
		// PlayStation uses the Xbox paths with "xbox" swapped for "playstation4", so one table
		// serves both pads.
		if(bindingControlPathBroad.Equals("<Gamepad>") && CGInput.PlayStation) bindingControlPathNarrow = bindingControlPathNarrow.Replace("xbox", "playstation4");
		// Mouse and keyboard paths get the "noFormat" prefix. All other paths keep their text with
		// the "icon" tags stripped.
		if(bindingControlPathBroad.Equals("<Mouse>") || bindingControlPathNarrow.Contains("mousedpad") || bindingControlPathNarrow.Contains("mousemouse") || bindingControlPathBroad.EndsWith("<Keyboard>")) keys.Add("noFormat".GetLocalized("INPUT") + bindingControlPathNarrow);
		else keys.Add(bindingControlPathNarrow.RemoveTag("icon"));
		return keys;
	}
    #endregion
    #region Localization Methods
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static string RichColor(this string s, Color c){
		// Only RGB is written, so alpha is dropped. Color.red gives "<color=#FF0000>s</color>".
		return $"<color=#{ColorUtility.ToHtmlStringRGB(c)}>{s}</color>";
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static string GetLocalizedString(string table, string entry){
		return entry.GetLocalized(table);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static string GetLocalized(this LocalizedStringDatabase database, string table, string entry){
		return database.GetLocalizedString(table, entry);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static string GetLocalized(this string entry, string table, bool cache = true) {
		// The cache is read only when both the experimental setting and the cache argument are on.
		if(CGPlayerPrefs.User.Experimental.Settings.localizationStringCache && LocalizationStringCache.ContainsKey($"{entry}:{table}") && cache)
			return LocalizationStringCache[$"{entry}:{table}"];

		string localized = null;
		
		// A direct table lookup comes first so emphasis metadata can apply. The LocalizedString
		// path is used when no locale is selected or the table or entry is not found.
		if(LocalizationSettings.SelectedLocale != null) {
			StringTable stringTable = LocalizationSettings.StringDatabase.GetTable(table);
			StringTableEntry stringTableEntry = stringTable != null ? stringTable.GetEntry(entry) : null;
			if(stringTableEntry != null) {
				localized = stringTableEntry.TryGetEmphasizedLocalizedString();
			}
		}
		
		if(localized == null) {
			LocalizedString localizedString = new LocalizedString(LocalizationSettings.StringDatabase.DefaultTable, entry.ToString());
			localizedString.TableReference = table;
			// A value already delivered through StringChanged is kept. Otherwise the string is
			// fetched synchronously.
			LocalizedString.ChangeHandler changeHandler = (x) => {localized = x; Logger.TUI($"[LocalizedString] Changed LocalizedString table \"{localizedString.TableReference}\" key \"{localizedString.TableEntryReference}\"");};
			localizedString.StringChanged += changeHandler;
			if(localized is null)
				localized = localizedString.GetLocalizedString();
			localizedString.StringChanged -= changeHandler;
		}

		// The "Missing Key" text is cached like a real value. Cached results keep the
		// device-specific tag output from the time they were made.
		string result = localized is not null ? localized.ReplaceTagsInString() : $"Missing Key \"{entry}\"";
		if(CGPlayerPrefs.User.Experimental.Settings.localizationStringCache && cache)
			LocalizationStringCache[$"{entry}:{table}"] = result;

		return result;
	}
    #endregion
    #region Gamepad Icons
    [MethodImpl(MethodImplOptions.NoInlining)]
	public static string GetGamepadTextIcon(this string s){
		// Replace gamepad icons with their controller-specific emotes
		s = IconTable.Gamepad.ReplaceAllGamepadIconTags(s);
		
		return s;
	}
    #region Search Data
    public static Dictionary<string, string> GamepadTextIcons;
	public static Dictionary<string, string> PlaystationTextIcons;
	public static Dictionary<string, string> XboxTextIcons;
	#endregion
    #endregion
}

/// <summary> A utility class for getting and setting Smart Format Persistent Variables. </summary>
public static class LocalizationVariables {
	#region Setters
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void SetBool( string name, bool value ) {
		// Nothing happens when the variable has a different type.
		if(GetVarSource()[name] is BoolVariable variable)
			variable.Value = value;
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void SetFloat( string name, float value ) {
		if(GetVarSource()[name] is FloatVariable variable)
			variable.Value = value;
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void SetInt( string name, int value ) {
		if(GetVarSource()[name] is IntVariable variable)
			variable.Value = value;
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void SetString( string name, string value ) {
		if(GetVarSource()[name] is StringVariable variable)
			variable.Value = value;
	}
	#endregion
	#region Getters
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static bool GetBool( string name ) {
		object value = GetVarSource()[name].GetSourceValue(null);
		// Accepts a stored bool or a string that bool.Parse understands ("true"/"false", any
		// case). Other types throw.
		return value is bool boolValue ? boolValue : bool.Parse((string)value);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static float GetFloat( string name ) {
		// Unboxing needs the exact stored type. An int value here throws InvalidCastException.
		return (float)GetVarSource()[name].GetSourceValue(null);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static int GetInt( string name ) {
		return (int)GetVarSource()[name].GetSourceValue(null);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static string GetString( string name ) {
		return (string)GetVarSource()[name].GetSourceValue(null);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static VariablesGroupAsset GetVarSource() {
		PersistentVariablesSource source = LocalizationSettings.StringDatabase.SmartFormatter.GetSourceExtension<PersistentVariablesSource>();
		foreach(VariablesGroupAsset varGroup in source.Values)
			return varGroup;
		return null;
	}
    #endregion
}

// Localization Fonts
[RequireComponent(typeof(TextMeshPro))]
public class LocalizationFontTMP : MonoBehaviour{
	#region Setup
	public TextMeshPro _textMeshProUGUI;
	#endregion
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Start() {
		// The font is swapped only on locale changes after Start. The initial font is whatever is
		// already assigned.
		LocalizationSettings.SelectedLocaleChanged += SwapFont;
		if(usingMaterialOverrides)
			SwapFontMaterial();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnDestroy() {
		// The event is static, so unsubscribing keeps destroyed components from being called.
		LocalizationSettings.SelectedLocaleChanged -= SwapFont;
	}
	#region Font Swaping
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SwapFont(Locale obj) {
		if(!_textMeshProUGUI)
			return;

		LocalizationSettings localizationSettings = LocalizationSettings.Instance;
		if(localizationSettings != null){
			if(LocalizationFonts.Instance.IsUsingSpecialFontSet()){
				_textMeshProUGUI.font = LocalizationFonts.Instance.GetCurrentTextMeshProFont();
			}
			else{
				_textMeshProUGUI.font = LocalizationFonts.Instance.GetCurrentTextMeshProFont();
			}
			// The material follows the font set, so a special font does not render with the
			// default material.
			if(usingMaterialOverrides)
				SwapFontMaterial();
		}
	}

	[SerializeField] public bool usingMaterialOverrides = false;
    [MethodImpl(MethodImplOptions.NoInlining)]
	public void SwapFontMaterial(){
		if(LocalizationFonts.Instance.IsUsingSpecialFontSet()){
			_textMeshProUGUI.fontMaterial = materialOverrideSpecial;
		}
		else{
			_textMeshProUGUI.fontMaterial = materialOverrideDefault;
		}
	}
	#endregion
	#region Inspector
	[SerializeField] public Material materialOverrideDefault = null;
	[SerializeField] public Material materialOverrideSpecial = null;
	#endregion
}

[RequireComponent(typeof(TextMeshProUGUI))]
public class LocalizationFontUGUI : MonoBehaviour{
    public TextMeshProUGUI _textMeshProUGUI;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Start() {
		LocalizationSettings.SelectedLocaleChanged += SwapFont;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnDestroy() {
		LocalizationSettings.SelectedLocaleChanged -= SwapFont;
	}

	#region Font Swaping
	// Hook this up to the selected locale changed event instead of a component defined locale.
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SwapFont(Locale obj) {
		if(!_textMeshProUGUI)
			return;
		
		if(LocalizationFonts.Instance.IsUsingSpecialFontSet())
			_textMeshProUGUI.font = LocalizationFonts.Instance.GetCurrentTextMeshProFont();
		else
			_textMeshProUGUI.font = LocalizationFonts.Instance.GetCurrentTextMeshProFont();
	}
	#endregion
}
