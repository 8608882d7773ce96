/*
 * Builds a fixed table of ILocalizedString objects, one for each text key string, and exposes each
 * object as a public static readonly field. Other code can then name a key through a field such as
 * Lang.errorTitle instead of repeating the raw string. Each field is built once by passing its
 * snake_case key to the LocalizedString constructor, and its name is that key turned into
 * camelCase with the underscores removed. The class has no methods and no other state. The only
 * order that matters is that reading any field first runs the static field initializers.
 */
namespace Zalrelor.Sherlock.Game.Controller.Localization.Generated { 
/// <summary>
/// A static class cannot be instantiated, so these fields are the only way in. Its field
/// initializers run in textual order as part of the type initializer. Because no static constructor
/// is declared, C# lets the runtime run them at any point before a static field is first read. If
/// any LocalizedString constructor here throws, the whole type initializer fails. From then on,
/// every read of any Lang field throws TypeInitializationException, not just the read of the one
/// broken entry.
/// </summary>
public static class Lang { 
     	/// <summary>
     	/// Key "week_1" becomes field week1 by dropping the underscore. Digits are joined straight
     	/// onto the word before them. Only the numbers 1, 2 and 5 have a week field. A caller that
     	/// needs another number finds nothing here and must add both the key and the field. Being
     	/// readonly, the reference cannot be reassigned after initialization. Whatever state the
     	/// LocalizedString object itself carries is governed by that class, not by this table.
     	/// </summary>
     	public static readonly ILocalizedString week1 = new LocalizedString("week_1");
     	public static readonly ILocalizedString week2 = new LocalizedString("week_2");
     	public static readonly ILocalizedString week5 = new LocalizedString("week_5");
     	/// <summary>
     	/// The day keys use the same three numbers as the week keys (1, 2 and 5), so each day field
     	/// lines up with one week field. Code that picks between the two series by number finds
     	/// matching pairs for those three values only.
     	/// </summary>
     	public static readonly ILocalizedString day1 = new LocalizedString("day_1");
     	public static readonly ILocalizedString day2 = new LocalizedString("day_2");
     	public static readonly ILocalizedString day5 = new LocalizedString("day_5");
     	/// <summary>
     	/// These three keys contain no underscore, so each field name is the key string unchanged.
     	/// The camelCase rule holds trivially here. Renaming one of these fields would not change
     	/// the key passed to LocalizedString, because the key is only the string literal on the
     	/// right.
     	/// </summary>
     	public static readonly ILocalizedString hh = new LocalizedString("hh");
     	public static readonly ILocalizedString mm = new LocalizedString("mm");
     	public static readonly ILocalizedString ss = new LocalizedString("ss");
     	/// <summary>
     	/// Key "continue_text". Several other continue-style keys appear further down, for the
     	/// newspaper window, the stars popup, the end-level popup, the exit-level window and the
     	/// investigation reward window. Each one is a separate LocalizedString with its own key, so
     	/// changing the text behind one leaves the others untouched. Callers must pick the field
     	/// that matches their screen rather than reuse this one.
     	/// </summary>
     	public static readonly ILocalizedString continueText = new LocalizedString("continue_text");
     	/// <summary>
     	/// Two short keys, "ask_for" and "buy_for", share the "_for" ending. They are still
     	/// independent entries. Swapping the field a caller reads swaps which key is looked up,
     	/// with no other effect inside this class.
     	/// </summary>
     	public static readonly ILocalizedString askFor = new LocalizedString("ask_for");
     	public static readonly ILocalizedString buyFor = new LocalizedString("buy_for");
     	/// <summary>
     	/// These are general-purpose title and message keys. They are separate from the
     	/// area-specific error keys that make up most of the table below. Reading errorTitle or
     	/// unknownErrorMsg never reaches any of those other keys, because each field wraps exactly
     	/// one key string.
     	/// </summary>
     	public static readonly ILocalizedString errorTitle = new LocalizedString("error_title");
     	public static readonly ILocalizedString unknownErrorMsg = new LocalizedString("unknown_error_msg");
     	public static readonly ILocalizedString infoTitle = new LocalizedString("info_title");
     	/// <summary>
     	/// Key "version_label". Like every field here, it holds a LocalizedString built from a
     	/// constant string. Any value that must be combined with the text, such as a number, is not
     	/// supplied by this class.
     	/// </summary>
     	public static readonly ILocalizedString versionLabel = new LocalizedString("version_label");
     	/// <summary>
     	/// Exactly two currency keys are defined, "currency_rub" and "currency_usd". Code that
     	/// branches on a currency value can find a field only for these two. Any further currency
     	/// needs a new key and field added in the same pattern, for example a key "currency_x"
     	/// becoming field currencyX.
     	/// </summary>
     	public static readonly ILocalizedString currencyRub = new LocalizedString("currency_rub");
     	public static readonly ILocalizedString currencyUsd = new LocalizedString("currency_usd");
     	/// <summary>
     	/// Key "mouse_default_name" turns into mouseDefaultName under the same rule: split on
     	/// underscores, keep the first word lowercase, capitalize the first letter of each later
     	/// word and join them.
     	/// </summary>
     	public static readonly ILocalizedString mouseDefaultName = new LocalizedString("mouse_default_name");
     	/// <summary>
     	/// The two community keys differ only in their last word, "facebook" and "twitter", which
     	/// become Facebook and Twitter at the end of the field names. The Facebook launch-screen
     	/// and settings keys further down are separate entries.
     	/// </summary>
     	public static readonly ILocalizedString communityFacebook = new LocalizedString("community_facebook");
     	public static readonly ILocalizedString communityTwitter = new LocalizedString("community_twitter");
     	/// <summary>
     	/// Three mission-action button keys share the prefix "mission_action_" and end in
     	/// "_btn_name" or "_btn_default_name". Only the first carries "default" in its key. The
     	/// speed-up and complete keys have no default variant here.
     	/// </summary>
     	public static readonly ILocalizedString missionActionDoBtnDefaultName = new LocalizedString("mission_action_do_btn_default_name");
     	public static readonly ILocalizedString missionActionSpeedUpBtnName = new LocalizedString("mission_action_speed_up_btn_name");
     	public static readonly ILocalizedString missionActionCompleteBtnName = new LocalizedString("mission_action_complete_btn_name");
     	/// <summary>
     	/// The six booster name keys run in the same order as the six description keys that follow.
     	/// Appending "_desc" to a name key gives its description key: "booster_hammer" becomes
     	/// "booster_hammer_desc", field boosterHammerDesc. The "unknown" pair follows the same
     	/// pattern. Adding a booster takes two lines, one for the name and one for the description,
     	/// to keep the pairing complete.
     	/// </summary>
     	public static readonly ILocalizedString boosterBombs = new LocalizedString("booster_bombs");
     	public static readonly ILocalizedString boosterExplosive = new LocalizedString("booster_explosive");
     	public static readonly ILocalizedString boosterHammer = new LocalizedString("booster_hammer");
     	public static readonly ILocalizedString boosterMoves = new LocalizedString("booster_moves");
     	public static readonly ILocalizedString boosterRainbow = new LocalizedString("booster_rainbow");
     	public static readonly ILocalizedString boosterUnknown = new LocalizedString("booster_unknown");
     	/// <summary>
     	/// Each description key is its name key plus "_desc", so boosterBombsDesc pairs with
     	/// boosterBombs, and so on down to boosterUnknownDesc. Keeping the two runs in the same
     	/// order makes a missing partner easy to spot.
     	/// </summary>
     	public static readonly ILocalizedString boosterBombsDesc = new LocalizedString("booster_bombs_desc");
     	public static readonly ILocalizedString boosterExplosiveDesc = new LocalizedString("booster_explosive_desc");
     	public static readonly ILocalizedString boosterHammerDesc = new LocalizedString("booster_hammer_desc");
     	public static readonly ILocalizedString boosterMovesDesc = new LocalizedString("booster_moves_desc");
     	public static readonly ILocalizedString boosterRainbowDesc = new LocalizedString("booster_rainbow_desc");
     	public static readonly ILocalizedString boosterUnknownDesc = new LocalizedString("booster_unknown_desc");
     	/// <summary>
     	/// Two notification topics each have a title key and a message key, ending in "_title" and
     	/// "_message". Code that shows one of these normally needs both fields. Removing one of the
     	/// pair leaves the other referring to a topic with only half its text.
     	/// </summary>
     	public static readonly ILocalizedString notifyLivesRestoredTitle = new LocalizedString("notify_lives_restored_title");
     	public static readonly ILocalizedString notifyLivesRestoredMessage = new LocalizedString("notify_lives_restored_message");
     	public static readonly ILocalizedString notifyActionTimerCompletedTitle = new LocalizedString("notify_action_timer_completed_title");
     	public static readonly ILocalizedString notifyActionTimerCompletedMessage = new LocalizedString("notify_action_timer_completed_message");
     	/// <summary>
     	/// Five numbered pairs, 0 to 4, each made of a "_title" key and a "_desc" key. For number 3
     	/// the keys are "returning_notify_3_title" and "returning_notify_3_desc", giving fields
     	/// returningNotify3Title and returningNotify3Desc. These are separate fields, not an array,
     	/// so a caller that picks by number has to map the number to a field itself. Numbers above
     	/// 4 have no pair here.
     	/// </summary>
     	public static readonly ILocalizedString returningNotify0Title = new LocalizedString("returning_notify_0_title");
     	public static readonly ILocalizedString returningNotify0Desc = new LocalizedString("returning_notify_0_desc");
     	public static readonly ILocalizedString returningNotify1Title = new LocalizedString("returning_notify_1_title");
     	public static readonly ILocalizedString returningNotify1Desc = new LocalizedString("returning_notify_1_desc");
     	public static readonly ILocalizedString returningNotify2Title = new LocalizedString("returning_notify_2_title");
     	public static readonly ILocalizedString returningNotify2Desc = new LocalizedString("returning_notify_2_desc");
     	public static readonly ILocalizedString returningNotify3Title = new LocalizedString("returning_notify_3_title");
     	public static readonly ILocalizedString returningNotify3Desc = new LocalizedString("returning_notify_3_desc");
     	public static readonly ILocalizedString returningNotify4Title = new LocalizedString("returning_notify_4_title");
     	public static readonly ILocalizedString returningNotify4Desc = new LocalizedString("returning_notify_4_desc");
     	/// <summary>
     	/// The default pair ends in "_text" instead of the "_desc" the numbered pairs use, so its
     	/// second field is returningNotifyDefaultText, not ...Desc. Code that builds the field
     	/// choice from the numbered pattern must handle this pair's different suffix.
     	/// </summary>
     	public static readonly ILocalizedString returningNotifyDefaultTitle = new LocalizedString("returning_notify_default_title");
     	public static readonly ILocalizedString returningNotifyDefaultText = new LocalizedString("returning_notify_default_text");
     	/// <summary>
     	/// Four alert button keys share the prefix "alert_button_" and differ only in the last
     	/// word: ok, yes, no, cancel. A dialog needing another button label has no field here.
     	/// </summary>
     	public static readonly ILocalizedString alertButtonOk = new LocalizedString("alert_button_ok");
     	public static readonly ILocalizedString alertButtonYes = new LocalizedString("alert_button_yes");
     	public static readonly ILocalizedString alertButtonNo = new LocalizedString("alert_button_no");
     	public static readonly ILocalizedString alertButtonCancel = new LocalizedString("alert_button_cancel");
     	/// <summary>
     	/// A title and text pair with the prefix "not_enough_money_". Separate keys further down,
     	/// "purchase_error_not_enough_money_msg", "purchase_error_player_has_not_enough_money_msg"
     	/// and "service_error_not_enough_money_msg", are distinct entries. Editing the text behind
     	/// one of them does not affect the others.
     	/// </summary>
     	public static readonly ILocalizedString notEnoughMoneyTitle = new LocalizedString("not_enough_money_title");
     	public static readonly ILocalizedString notEnoughMoneyText = new LocalizedString("not_enough_money_text");
     	public static readonly ILocalizedString yourRewardMessage = new LocalizedString("your_reward_message");
     	/// <summary>
     	/// The field name copies the key word for word, including "more_then" becoming MoreThen.
     	/// This keeps the field-to-key mapping mechanical, so the key can always be recovered from
     	/// the field name by reversing the camelCase step.
     	/// </summary>
     	public static readonly ILocalizedString startLevelMoreThenMaxTitle = new LocalizedString("start_level_more_then_max_title");
     	public static readonly ILocalizedString startLevelMoreThenMaxText = new LocalizedString("start_level_more_then_max_text");
     	/// <summary>
     	/// Title and message pair for the end-chapter keys. It follows the same "_title" /
     	/// "_message" ending as the notification pairs above, not the "_text" ending used by some
     	/// other pairs.
     	/// </summary>
     	public static readonly ILocalizedString endChapterTitle = new LocalizedString("end_chapter_title");
     	public static readonly ILocalizedString endChapterMessage = new LocalizedString("end_chapter_message");
     	/// <summary>
     	/// Four bug-report keys form two title/text pairs, confirm and sent, plus an input
     	/// description key. The bug report window keys further down share the "bug_report_" start
     	/// but continue with "window_", so they are a separate set of five entries.
     	/// </summary>
     	public static readonly ILocalizedString bugReportConfirmTitle = new LocalizedString("bug_report_confirm_title");
     	public static readonly ILocalizedString bugReportConfirmText = new LocalizedString("bug_report_confirm_text");
     	public static readonly ILocalizedString bugReportSentTitle = new LocalizedString("bug_report_sent_title");
     	public static readonly ILocalizedString bugReportSentText = new LocalizedString("bug_report_sent_text");
     	public static readonly ILocalizedString bugReportInputDescription = new LocalizedString("bug_report_input_description");
     	/// <summary>
     	/// Three general failure keys. The startup one ends in "_error_message", while most
     	/// area-specific error keys below end in "_msg". A search by suffix alone therefore misses
     	/// some of these entries.
     	/// </summary>
     	public static readonly ILocalizedString startupFailedErrorMessage = new LocalizedString("startup_failed_error_message");
     	public static readonly ILocalizedString serviceRequestFailedError = new LocalizedString("service_request_failed_error");
     	/// <summary>
     	/// These two keys begin with "start_action_". They are separate from
     	/// "investigation_error_start_action_failed_msg" and
     	/// "investigation_error_run_embedded_script_error_msg" further down, even though the
     	/// wording overlaps. Each field still wraps only its own key.
     	/// </summary>
     	public static readonly ILocalizedString startActionRunEmbeddedScriptErrorMessage = new LocalizedString("start_action_run_embedded_script_error_message");
     	public static readonly ILocalizedString startActionUnknownException = new LocalizedString("start_action_unknown_exception");
     	/// <summary>
     	/// Key "player_lives_panel_label_all". The key "location_screen_lives_all" a few lines
     	/// below is a different entry, so the two places can show different text even though both
     	/// end in "_all".
     	/// </summary>
     	public static readonly ILocalizedString playerLivesPanelLabelAll = new LocalizedString("player_lives_panel_label_all");
     	/// <summary>
     	/// Chapter and season title keys both start with "num_" and end in "_title". They are
     	/// independent entries, so a change to one does not affect the other.
     	/// </summary>
     	public static readonly ILocalizedString numChapterTitle = new LocalizedString("num_chapter_title");
     	public static readonly ILocalizedString numSeasonTitle = new LocalizedString("num_season_title");
     	public static readonly ILocalizedString locationScreenLivesAll = new LocalizedString("location_screen_lives_all");
     	/// <summary>
     	/// The preloader key and the two launch-screen button keys share the "main_" prefix. The
     	/// launch-screen pair differs only in the word before "_btn_label": launch versus facebook.
     	/// </summary>
     	public static readonly ILocalizedString mainPreloaderLoading = new LocalizedString("main_preloader_loading");
     	public static readonly ILocalizedString mainLaunchScreenLaunchBtnLabel = new LocalizedString("main_launch_screen_launch_btn_label");
     	public static readonly ILocalizedString mainLaunchScreenFacebookBtnLabel = new LocalizedString("main_launch_screen_facebook_btn_label");
     	/// <summary>
     	/// A title and button key pair for the next-chapter action, sharing the prefix
     	/// "action_next_chapter_".
     	/// </summary>
     	public static readonly ILocalizedString actionNextChapterTitle = new LocalizedString("action_next_chapter_title");
     	public static readonly ILocalizedString actionNextChapterButton = new LocalizedString("action_next_chapter_button");
     	/// <summary>
     	/// Four lives-window title keys cover empty, more, unlimited and full. Only two header keys
     	/// exist, for unlimited and full, so the empty and more cases have a title field but no
     	/// header field. Timer, motivation, restore-button and load-failure keys follow with the
     	/// same "window_lives_" prefix.
     	/// </summary>
     	public static readonly ILocalizedString windowLivesTitleEmpty = new LocalizedString("window_lives_title_empty");
     	public static readonly ILocalizedString windowLivesTitleMore = new LocalizedString("window_lives_title_more");
     	public static readonly ILocalizedString windowLivesTitleUnlimited = new LocalizedString("window_lives_title_unlimited");
     	public static readonly ILocalizedString windowLivesTitleFull = new LocalizedString("window_lives_title_full");
     	public static readonly ILocalizedString windowLivesHeaderUnlimited = new LocalizedString("window_lives_header_unlimited");
     	public static readonly ILocalizedString windowLivesHeaderFull = new LocalizedString("window_lives_header_full");
     	public static readonly ILocalizedString windowLivesUnlimitedMotivation = new LocalizedString("window_lives_unlimited_motivation");
     	public static readonly ILocalizedString windowLivesUnlimitedExpirationTimer = new LocalizedString("window_lives_unlimited_expiration_timer");
     	public static readonly ILocalizedString windowLivesNextLifeTimer = new LocalizedString("window_lives_next_life_timer");
     	public static readonly ILocalizedString windowLivesRestoreButton = new LocalizedString("window_lives_restore_button");
     	public static readonly ILocalizedString windowLivesUnlimitedLoadFailed = new LocalizedString("window_lives_unlimited_load_failed");
     	/// <summary>
     	/// Four rate-app keys share the prefix "window_rate_app_". The excellent-feedback key is a
     	/// separate entry from the plain feedback key.
     	/// </summary>
     	public static readonly ILocalizedString windowRateAppTitle = new LocalizedString("window_rate_app_title");
     	public static readonly ILocalizedString windowRateAppText = new LocalizedString("window_rate_app_text");
     	public static readonly ILocalizedString windowRateAppFeedback = new LocalizedString("window_rate_app_feedback");
     	public static readonly ILocalizedString windowRateAppExcellentFeedback = new LocalizedString("window_rate_app_excellent_feedback");
     	/// <summary>
     	/// Four notebook tab keys share the prefix "notebook_tab_" and the ending "_label",
     	/// followed by one progress label. Adding a tab means adding a key in the same
     	/// "notebook_tab_&lt;name&gt;_label" form to keep the set uniform.
     	/// </summary>
     	public static readonly ILocalizedString notebookTabMissionsLabel = new LocalizedString("notebook_tab_missions_label");
     	public static readonly ILocalizedString notebookTabCaseLabel = new LocalizedString("notebook_tab_case_label");
     	public static readonly ILocalizedString notebookTabDossierLabel = new LocalizedString("notebook_tab_dossier_label");
     	public static readonly ILocalizedString notebookTabHistoryLabel = new LocalizedString("notebook_tab_history_label");
     	public static readonly ILocalizedString notebookProgressLabel = new LocalizedString("notebook_progress_label");
     	/// <summary>
     	/// Key "bank_window_header_label". The bank error keys further down begin with
     	/// "bank_error_", so they are a separate set of entries.
     	/// </summary>
     	public static readonly ILocalizedString bankWindowHeaderLabel = new LocalizedString("bank_window_header_label");
     	/// <summary>
     	/// Five invite-friends keys. The ask-for-lives title and description pair shares the middle
     	/// part "ask_for_lives". The window-level keys carry "window" in their key strings.
     	/// </summary>
     	public static readonly ILocalizedString inviteFriendsDefaultTitle = new LocalizedString("invite_friends_default_title");
     	public static readonly ILocalizedString inviteFriendsWindowAllSelect = new LocalizedString("invite_friends_window_all_select");
     	public static readonly ILocalizedString inviteFriendsAskForLivesTitle = new LocalizedString("invite_friends_ask_for_lives_title");
     	public static readonly ILocalizedString inviteFriendsAskForLivesDesc = new LocalizedString("invite_friends_ask_for_lives_desc");
     	public static readonly ILocalizedString inviteFriendsWindowAskButton = new LocalizedString("invite_friends_window_ask_button");
     	/// <summary>
     	/// Four enable-notify window keys: a title, a message and two buttons, later and enable.
     	/// Code that shows this window with both buttons needs all four fields.
     	/// </summary>
     	public static readonly ILocalizedString enableNotifyWindowTitle = new LocalizedString("enable_notify_window_title");
     	public static readonly ILocalizedString enableNotifyWindowLaterButton = new LocalizedString("enable_notify_window_later_button");
     	public static readonly ILocalizedString enableNotifyWindowEnableButton = new LocalizedString("enable_notify_window_enable_button");
     	public static readonly ILocalizedString enableNotifyWindowMessage = new LocalizedString("enable_notify_window_message");
     	/// <summary>
     	/// The settings-window keys share the prefix "settings_window_". The notify-on and
     	/// notify-off pair differs only in its last word, so code that picks between the two states
     	/// chooses one of two fields.
     	/// </summary>
     	public static readonly ILocalizedString settingsWindowTabSettings = new LocalizedString("settings_window_tab_settings");
     	public static readonly ILocalizedString settingsWindowTabCommunity = new LocalizedString("settings_window_tab_community");
     	public static readonly ILocalizedString settingsWindowCommunityActionButton = new LocalizedString("settings_window_community_action_button");
     	public static readonly ILocalizedString settingsWindowFacebookExit = new LocalizedString("settings_window_facebook_exit");
     	public static readonly ILocalizedString settingsWindowFacebookDisconected = new LocalizedString("settings_window_facebook_disconected");
     	public static readonly ILocalizedString settingsWindowSupport = new LocalizedString("settings_window_support");
     	public static readonly ILocalizedString settingsWindowMark = new LocalizedString("settings_window_mark");
     	public static readonly ILocalizedString settingsWindowNotifyOn = new LocalizedString("settings_window_notify_on");
     	public static readonly ILocalizedString settingsWindowNotifyOff = new LocalizedString("settings_window_notify_off");
     	public static readonly ILocalizedString settingsWindowFacebookMotivation = new LocalizedString("settings_window_facebook_motivation");
     	/// <summary>
     	/// Key "settings_window_facebook_motivation_2" becomes settingsWindowFacebookMotivation2.
     	/// The trailing digit is attached with no separator, just as in the week and day keys.
     	/// </summary>
     	public static readonly ILocalizedString settingsWindowFacebookMotivation2 = new LocalizedString("settings_window_facebook_motivation_2");
     	public static readonly ILocalizedString settingsWindowFacebookConnectedMotivation = new LocalizedString("settings_window_facebook_connected_motivation");
     	/// <summary>
     	/// Five bug-report window keys: title, description label, email label, email placeholder
     	/// and button label. They are distinct from the earlier confirm and sent keys that share
     	/// the "bug_report_" start.
     	/// </summary>
     	public static readonly ILocalizedString bugReportWindowTitle = new LocalizedString("bug_report_window_title");
     	public static readonly ILocalizedString bugReportWindowDescriptionLabel = new LocalizedString("bug_report_window_description_label");
     	public static readonly ILocalizedString bugReportWindowEmailLabel = new LocalizedString("bug_report_window_email_label");
     	public static readonly ILocalizedString bugReportWindowEmailPlaceholder = new LocalizedString("bug_report_window_email_placeholder");
     	public static readonly ILocalizedString bugReportWindowButtonLabel = new LocalizedString("bug_report_window_button_label");
     	/// <summary>
     	/// The not-enough-stars keys and the stars-popup keys are two separate sets. The
     	/// "not_enough_stars_msg" key a little further down and
     	/// "service_error_not_enough_stars_msg" are further distinct entries with overlapping
     	/// wording.
     	/// </summary>
     	public static readonly ILocalizedString notEnoughStarsHeaderLabel = new LocalizedString("not_enough_stars_header_label");
     	public static readonly ILocalizedString notEnoughStarsLevelsPanelLabel = new LocalizedString("not_enough_stars_levels_panel_label");
     	public static readonly ILocalizedString notEnoughStarsPlayButton = new LocalizedString("not_enough_stars_play_button");
     	public static readonly ILocalizedString starsPopupLevelsLabel = new LocalizedString("stars_popup_levels_label");
     	public static readonly ILocalizedString starsPopupMissionsLabel = new LocalizedString("stars_popup_missions_label");
     	public static readonly ILocalizedString starsPopupStarsLabel = new LocalizedString("stars_popup_stars_label");
     	public static readonly ILocalizedString starsPopupContinueButton = new LocalizedString("stars_popup_continue_button");
     	/// <summary>
     	/// Three input-name window keys: title, ok button and cancel button. These are separate
     	/// from the alert button keys above, even though the labels overlap in meaning.
     	/// </summary>
     	public static readonly ILocalizedString inputNameWindowTitle = new LocalizedString("input_name_window_title");
     	public static readonly ILocalizedString inputNameWindowOkButton = new LocalizedString("input_name_window_ok_button");
     	public static readonly ILocalizedString inputNameWindowCancelButton = new LocalizedString("input_name_window_cancel_button");
     	/// <summary>
     	/// Key "application_error_start" is a different string from the
     	/// "application_error_startup_..." keys further down. A search for the prefix
     	/// "application_error_start" matches this key and those later keys together.
     	/// </summary>
     	public static readonly ILocalizedString applicationErrorStart = new LocalizedString("application_error_start");
     	public static readonly ILocalizedString newspaperWindowContinue = new LocalizedString("newspaper_window_continue");
     	/// <summary>
     	/// Four start-level window keys, followed by single keys for the level goals popup and the
     	/// new mission window. Play and replay are separate button keys.
     	/// </summary>
     	public static readonly ILocalizedString startLevelWindowSelectBoosters = new LocalizedString("start_level_window_select_boosters");
     	public static readonly ILocalizedString startLevelWindowPlayButton = new LocalizedString("start_level_window_play_button");
     	public static readonly ILocalizedString startLevelWindowReplayButton = new LocalizedString("start_level_window_replay_button");
     	public static readonly ILocalizedString startLevelWindowTitle = new LocalizedString("start_level_window_title");
     	public static readonly ILocalizedString levelGoalsPopupTitle = new LocalizedString("level_goals_popup_title");
     	public static readonly ILocalizedString newMissionWindowTitle = new LocalizedString("new_mission_window_title");
     	/// <summary>
     	/// The four result keys form a two-by-two set: with or without "boosters_", combined with
     	/// "lives_lost" or "progress_lost". For example, boosters combined with progress gives
     	/// "exit_level_result_boosters_progress_lost", field exitLevelResultBoostersProgressLost.
     	/// The title key and the two window button keys complete the exit-level group.
     	/// </summary>
     	public static readonly ILocalizedString exitLevelResultLivesTitle = new LocalizedString("exit_level_result_lives_title");
     	public static readonly ILocalizedString exitLevelResultLivesLost = new LocalizedString("exit_level_result_lives_lost");
     	public static readonly ILocalizedString exitLevelResultBoostersLivesLost = new LocalizedString("exit_level_result_boosters_lives_lost");
     	public static readonly ILocalizedString exitLevelResultProgressLost = new LocalizedString("exit_level_result_progress_lost");
     	public static readonly ILocalizedString exitLevelResultBoostersProgressLost = new LocalizedString("exit_level_result_boosters_progress_lost");
     	public static readonly ILocalizedString exitLevelWindowContinueButton = new LocalizedString("exit_level_window_continue_button");
     	public static readonly ILocalizedString exitLevelWindowExitButton = new LocalizedString("exit_level_window_exit_button");
     	/// <summary>
     	/// The end-level popup has skip and continue button keys. The add-moves window has title,
     	/// goals-label and buy-button keys.
     	/// </summary>
     	public static readonly ILocalizedString endLevelPopupSkipButton = new LocalizedString("end_level_popup_skip_button");
     	public static readonly ILocalizedString endLevelPopupContinueButton = new LocalizedString("end_level_popup_continue_button");
     	public static readonly ILocalizedString addMovesWindowTitle = new LocalizedString("add_moves_window_title");
     	public static readonly ILocalizedString addMovesWindowGoalsLabel = new LocalizedString("add_moves_window_goals_label");
     	public static readonly ILocalizedString addMovesWindowBuyButton = new LocalizedString("add_moves_window_buy_button");
     	/// <summary>
     	/// Key "not_enough_stars_msg" appears here, away from the other not-enough-stars keys. Its
     	/// field is still found by the same naming rule.
     	/// </summary>
     	public static readonly ILocalizedString notEnoughStarsMsg = new LocalizedString("not_enough_stars_msg");
     	/// <summary>
     	/// Button keys for the investigation reward window and the action-timer-complete window.
     	/// Each is a single key, and neither shares a key with the generic continue text.
     	/// </summary>
     	public static readonly ILocalizedString investigationRewardWindowConinueButton = new LocalizedString("investigation_reward_window_coninue_button");
     	public static readonly ILocalizedString actionTimerCompleteWindowBtnLabel = new LocalizedString("action_timer_complete_window_btn_label");
     	/// <summary>
     	/// Ten hint keys, numbered 0 to 9. They are separate fields, not an array, so code that
     	/// picks a hint by number must map the number to a field itself. For example, 7 maps to
     	/// preloaderHint7, key "preloader_hint_7". A number of 10 or more has no field.
     	/// </summary>
     	public static readonly ILocalizedString preloaderHint0 = new LocalizedString("preloader_hint_0");
     	public static readonly ILocalizedString preloaderHint1 = new LocalizedString("preloader_hint_1");
     	public static readonly ILocalizedString preloaderHint2 = new LocalizedString("preloader_hint_2");
     	public static readonly ILocalizedString preloaderHint3 = new LocalizedString("preloader_hint_3");
     	public static readonly ILocalizedString preloaderHint4 = new LocalizedString("preloader_hint_4");
     	public static readonly ILocalizedString preloaderHint5 = new LocalizedString("preloader_hint_5");
     	public static readonly ILocalizedString preloaderHint6 = new LocalizedString("preloader_hint_6");
     	public static readonly ILocalizedString preloaderHint7 = new LocalizedString("preloader_hint_7");
     	public static readonly ILocalizedString preloaderHint8 = new LocalizedString("preloader_hint_8");
     	public static readonly ILocalizedString preloaderHint9 = new LocalizedString("preloader_hint_9");
     	/// <summary>
     	/// Two numbered tutorial groups: group 1 has steps 0 to 2 and group 2 has steps 0 to 4.
     	/// Dropping the underscores turns "tutorial_text_1_0" into tutorialText10. A key written
     	/// "tutorial_text_10" would produce the same field name, so the naming rule cannot tell
     	/// those two keys apart. Any new key in this series needs a field name chosen by hand.
     	/// </summary>
     	public static readonly ILocalizedString tutorialText10 = new LocalizedString("tutorial_text_1_0");
     	public static readonly ILocalizedString tutorialText11 = new LocalizedString("tutorial_text_1_1");
     	public static readonly ILocalizedString tutorialText12 = new LocalizedString("tutorial_text_1_2");
     	public static readonly ILocalizedString tutorialText20 = new LocalizedString("tutorial_text_2_0");
     	public static readonly ILocalizedString tutorialText21 = new LocalizedString("tutorial_text_2_1");
     	public static readonly ILocalizedString tutorialText22 = new LocalizedString("tutorial_text_2_2");
     	public static readonly ILocalizedString tutorialText23 = new LocalizedString("tutorial_text_2_3");
     	public static readonly ILocalizedString tutorialText24 = new LocalizedString("tutorial_text_2_4");
     	/// <summary>
     	/// Two task-level error keys. One ends in "_error_message" and the other in "_msg", so no
     	/// single suffix finds both.
     	/// </summary>
     	public static readonly ILocalizedString loadTextResourceTaskGetPathErrorMessage = new LocalizedString("load_text_resource_task_get_path_error_message");
     	public static readonly ILocalizedString taskErrorUserCanceledFailedMsg = new LocalizedString("task_error_user_canceled_failed_msg");
     	/// <summary>
     	/// Eight startup error keys, each starting with "application_error_startup_" and ending in
     	/// "_msg". Because each failure step has its own key, the text for one startup failure can
     	/// change without touching the others.
     	/// </summary>
     	public static readonly ILocalizedString applicationErrorStartupLoadSavedGameFailedMsg = new LocalizedString("application_error_startup_load_saved_game_failed_msg");
     	public static readonly ILocalizedString applicationErrorStartupInvalidSavedGameDataMsg = new LocalizedString("application_error_startup_invalid_saved_game_data_msg");
     	public static readonly ILocalizedString applicationErrorStartupLoadChapterFailedMsg = new LocalizedString("application_error_startup_load_chapter_failed_msg");
     	public static readonly ILocalizedString applicationErrorStartupNotificationSetStatusFailedMsg = new LocalizedString("application_error_startup_notification_set_status_failed_msg");
     	public static readonly ILocalizedString applicationErrorStartupShowEnableNotificationWindowFailedMsg = new LocalizedString("application_error_startup_show_enable_notification_window_failed_msg");
     	public static readonly ILocalizedString applicationErrorStartupSetDisabledNotificationsFailedMsg = new LocalizedString("application_error_startup_set_disabled_notifications_failed_msg");
     	public static readonly ILocalizedString applicationErrorStartupPrepareIntroFailedMsg = new LocalizedString("application_error_startup_prepare_intro_failed_msg");
     	public static readonly ILocalizedString applicationErrorStartupInitializeNotificationsFailedMsg = new LocalizedString("application_error_startup_initialize_notifications_failed_msg");
     	/// <summary>
     	/// Key "common_error_setup_is_required_msg". The push-notification, in-app and Facebook
     	/// groups below also have their own "..._is_required_msg" keys, and each of those is a
     	/// separate entry.
     	/// </summary>
     	public static readonly ILocalizedString commonErrorSetupIsRequiredMsg = new LocalizedString("common_error_setup_is_required_msg");
     	/// <summary>
     	/// Nine resource error keys with the prefix "resource_error_". The one for getting a path
     	/// failing is separate from "load_text_resource_task_get_path_error_message" above.
     	/// </summary>
     	public static readonly ILocalizedString resourceErrorGetPathFailedMsg = new LocalizedString("resource_error_get_path_failed_msg");
     	public static readonly ILocalizedString resourceErrorLoadFailedMsg = new LocalizedString("resource_error_load_failed_msg");
     	public static readonly ILocalizedString resourceErrorEmptyContentMsg = new LocalizedString("resource_error_empty_content_msg");
     	public static readonly ILocalizedString resourceErrorLoadUnsupportedMsg = new LocalizedString("resource_error_load_unsupported_msg");
     	public static readonly ILocalizedString resourceErrorLoadWithoutTypeMsg = new LocalizedString("resource_error_load_without_type_msg");
     	public static readonly ILocalizedString resourceErrorParseFailedFailedMsg = new LocalizedString("resource_error_parse_failed_failed_msg");
     	public static readonly ILocalizedString resourceErrorParseInvalidTypeOfAssetMsg = new LocalizedString("resource_error_parse_invalid_type_of_asset_msg");
     	public static readonly ILocalizedString resourceErrorFileNotExistMsg = new LocalizedString("resource_error_file_not_exist_msg");
     	public static readonly ILocalizedString resourceErrorDeleteFileFailedMsg = new LocalizedString("resource_error_delete_file_failed_msg");
     	/// <summary>
     	/// Key "web_request_manager_error_load_failed_msg". It is the only key with this prefix.
     	/// </summary>
     	public static readonly ILocalizedString webRequestManagerErrorLoadFailedMsg = new LocalizedString("web_request_manager_error_load_failed_msg");
     	/// <summary>
     	/// The investigation error keys run as one block, each starting with
     	/// "investigation_error_". Some overlap in wording with chapter and character keys further
     	/// down, such as the change-location and change-player-character pairs. They remain
     	/// separate entries with their own key strings.
     	/// </summary>
     	public static readonly ILocalizedString investigationErrorRunEmbeddedScriptErrorMsg = new LocalizedString("investigation_error_run_embedded_script_error_msg");
     	public static readonly ILocalizedString investigationErrorCantChangeLocationMsg = new LocalizedString("investigation_error_cant_change_location_msg");
     	public static readonly ILocalizedString investigationErrorCantShowLocationAndTimeMsg = new LocalizedString("investigation_error_cant_show_location_and_time_msg");
     	public static readonly ILocalizedString investigationErrorCantUpdateLocationMsg = new LocalizedString("investigation_error_cant_update_location_msg");
     	public static readonly ILocalizedString investigationErrorDoActionFailedMsg = new LocalizedString("investigation_error_do_action_failed_msg");
     	public static readonly ILocalizedString investigationErrorTryingCompleteCompletedActionMsg = new LocalizedString("investigation_error_trying_complete_completed_action_msg");
     	public static readonly ILocalizedString investigationErrorInvestigationStartFailedMsg = new LocalizedString("investigation_error_investigation_start_failed_msg");
     	public static readonly ILocalizedString investigationErrorInvestigationStartedRequestFailedMsg = new LocalizedString("investigation_error_investigation_started_request_failed_msg");
     	public static readonly ILocalizedString investigationErrorActionCompletedRequestFailedMsg = new LocalizedString("investigation_error_action_completed_request_failed_msg");
     	public static readonly ILocalizedString investigationErrorActionApplyFailedMsg = new LocalizedString("investigation_error_action_apply_failed_msg");
     	public static readonly ILocalizedString investigationErrorInvestigationCompletedRequestFailedMsg = new LocalizedString("investigation_error_investigation_completed_request_failed_msg");
     	public static readonly ILocalizedString investigationErrorShowInvestigationPrizeFailedMsg = new LocalizedString("investigation_error_show_investigation_prize_failed_msg");
     	public static readonly ILocalizedString investigationErrorLocationSetupAfterChangeFailedMsg = new LocalizedString("investigation_error_location_setup_after_change_failed_msg");
     	public static readonly ILocalizedString investigationErrorPlayingCutSceneFailedMsg = new LocalizedString("investigation_error_playing_cut_scene_failed_msg");
     	public static readonly ILocalizedString investigationErrorStartActionFailedMsg = new LocalizedString("investigation_error_start_action_failed_msg");
     	public static readonly ILocalizedString investigationErrorStartActionTimerRequestFailedMsg = new LocalizedString("investigation_error_start_action_timer_request_failed_msg");
     	public static readonly ILocalizedString investigationErrorCompleteActionFailedMsg = new LocalizedString("investigation_error_complete_action_failed_msg");
     	public static readonly ILocalizedString investigationErrorActionCompletedSequenceFailedMsg = new LocalizedString("investigation_error_action_completed_sequence_failed_msg");
     	public static readonly ILocalizedString investigationErrorSaveSceneFailedMsg = new LocalizedString("investigation_error_save_scene_failed_msg");
     	public static readonly ILocalizedString investigationErrorInvestigationIsNotSetMsg = new LocalizedString("investigation_error_investigation_is_not_set_msg");
     	public static readonly ILocalizedString investigationErrorMissionActionIsNotDefinedMsg = new LocalizedString("investigation_error_mission_action_is_not_defined_msg");
     	public static readonly ILocalizedString investigationErrorMissionActionTimerIsNotDefinedMsg = new LocalizedString("investigation_error_mission_action_timer_is_not_defined_msg");
     	public static readonly ILocalizedString investigationErrorIncorrectMissionActionStateMsg = new LocalizedString("investigation_error_incorrect_mission_action_state_msg");
     	public static readonly ILocalizedString investigationErrorShowLocationLaunchScreenFailedFailedMsg = new LocalizedString("investigation_error_show_location_launch_screen_failed_failed_msg");
     	public static readonly ILocalizedString investigationErrorRestoreFailedMsg = new LocalizedString("investigation_error_restore_failed_msg");
     	public static readonly ILocalizedString investigationErrorChangeChapterFailedMsg = new LocalizedString("investigation_error_change_chapter_failed_msg");
     	public static readonly ILocalizedString investigationErrorStartTimerFiledMsg = new LocalizedString("investigation_error_start_timer_filed_msg");
     	public static readonly ILocalizedString investigationErrorChangePlayerCharacterFailedMsg = new LocalizedString("investigation_error_change_player_character_failed_msg");
     	public static readonly ILocalizedString investigationErrorRepeatedStartActionMsg = new LocalizedString("investigation_error_repeated_start_action_msg");
     	public static readonly ILocalizedString investigationErrorSpeedUpRequestFailedMsg = new LocalizedString("investigation_error_speed_up_request_failed_msg");
     	/// <summary>
     	/// The chapter error keys share the prefix "chapter_error_". Most end in "_msg", but the
     	/// last three do not. A search on "chapter_error_" finds all of them, while a search on the
     	/// "_msg" ending misses those three.
     	/// </summary>
     	public static readonly ILocalizedString chapterErrorCantLoadInvestigationScriptMsg = new LocalizedString("chapter_error_cant_load_investigation_script_msg");
     	public static readonly ILocalizedString chapterErrorCantLoadLocalizationMsg = new LocalizedString("chapter_error_cant_load_localization_msg");
     	public static readonly ILocalizedString chapterErrorCantLoadResourcesMsg = new LocalizedString("chapter_error_cant_load_resources_msg");
     	public static readonly ILocalizedString chapterErrorCantRestoreInvestigationMsg = new LocalizedString("chapter_error_cant_restore_investigation_msg");
     	public static readonly ILocalizedString chapterErrorCurrentLocationIsNotDefinedMsg = new LocalizedString("chapter_error_current_location_is_not_defined_msg");
     	public static readonly ILocalizedString chapterErrorCantChangeLocationMsg = new LocalizedString("chapter_error_cant_change_location_msg");
     	public static readonly ILocalizedString chapterErrorCantRestoreSceneMsg = new LocalizedString("chapter_error_cant_restore_scene_msg");
     	public static readonly ILocalizedString chapterErrorNextChapterRequestFailedMsg = new LocalizedString("chapter_error_next_chapter_request_failed_msg");
     	public static readonly ILocalizedString chapterErrorCurrentChapterIsNotDefinedMsg = new LocalizedString("chapter_error_current_chapter_is_not_defined_msg");
     	public static readonly ILocalizedString chapterErrorNextChapterChangeFailedMsg = new LocalizedString("chapter_error_next_chapter_change_failed_msg");
     	/// <summary>
     	/// The two "from_es" keys become FromEs in the field names, with "es" treated as an
     	/// ordinary word under the camelCase rule.
     	/// </summary>
     	public static readonly ILocalizedString chapterErrorGetChapterDataFromEsMsg = new LocalizedString("chapter_error_get_chapter_data_from_es_msg");
     	public static readonly ILocalizedString chapterErrorInvalidChapterDataMsg = new LocalizedString("chapter_error_invalid_chapter_data_msg");
     	public static readonly ILocalizedString chapterErrorGetInvestigationDataFromEsMsg = new LocalizedString("chapter_error_get_investigation_data_from_es_msg");
     	public static readonly ILocalizedString chapterErrorInvalidInvestigationDataMsg = new LocalizedString("chapter_error_invalid_investigation_data_msg");
     	/// <summary>
     	/// The origin keys form their own sub-run inside the chapter errors, each starting with
     	/// "chapter_error_origin_" or containing "cant_load_origin".
     	/// </summary>
     	public static readonly ILocalizedString chapterErrorCantLoadOriginMsg = new LocalizedString("chapter_error_cant_load_origin_msg");
     	public static readonly ILocalizedString chapterErrorShowInvestigationLaunchScreenFailedMsg = new LocalizedString("chapter_error_show_investigation_launch_screen_failed_msg");
     	public static readonly ILocalizedString chapterErrorOriginDataLoadFailedMsg = new LocalizedString("chapter_error_origin_data_load_failed_msg");
     	public static readonly ILocalizedString chapterErrorOriginDataIsEmptyMsg = new LocalizedString("chapter_error_origin_data_is_empty_msg");
     	public static readonly ILocalizedString chapterErrorOriginDataParseFailedMsg = new LocalizedString("chapter_error_origin_data_parse_failed_msg");
     	public static readonly ILocalizedString chapterErrorOriginLocalizationLoadFailedMsg = new LocalizedString("chapter_error_origin_localization_load_failed_msg");
     	public static readonly ILocalizedString chapterErrorOriginDataIsInvalidMsg = new LocalizedString("chapter_error_origin_data_is_invalid_msg");
     	public static readonly ILocalizedString chapterErrorChapterLoadFailedMsg = new LocalizedString("chapter_error_chapter_load_failed_msg");
     	public static readonly ILocalizedString chapterErrorRunInvestigationFailedMsg = new LocalizedString("chapter_error_run_investigation_failed_msg");
     	public static readonly ILocalizedString chapterErrorShowNewspaper = new LocalizedString("chapter_error_show_newspaper");
     	public static readonly ILocalizedString chapterErrorCantChangePlayerCharacter = new LocalizedString("chapter_error_cant_change_player_character");
     	public static readonly ILocalizedString chapterErrorPrepareLoadFailed = new LocalizedString("chapter_error_prepare_load_failed");
     	/// <summary>
     	/// Key "dialog_error_show_failed_msg". It is the only key with the "dialog_error_" prefix.
     	/// </summary>
     	public static readonly ILocalizedString dialogErrorShowFailedMsg = new LocalizedString("dialog_error_show_failed_msg");
     	/// <summary>
     	/// Three character error keys share the prefix "character_error_". The one after them
     	/// begins "error_character_" instead, so a prefix search on "character_error" misses that
     	/// entry.
     	/// </summary>
     	public static readonly ILocalizedString characterErrorPathNotFoundMsg = new LocalizedString("character_error_path_not_found_msg");
     	public static readonly ILocalizedString characterErrorInvalidSpeedMultiplyMsg = new LocalizedString("character_error_invalid_speed_multiply_msg");
     	public static readonly ILocalizedString characterErrorCantChangePlayerCharacter = new LocalizedString("character_error_cant_change_player_character");
     	public static readonly ILocalizedString errorCharacterMoveFailedMsg = new LocalizedString("error_character_move_failed_msg");
     	/// <summary>
     	/// Nine animation error keys share the prefix "animation_error_". Several begin with
     	/// "play_failed" and then add a reason, for example
     	/// "animation_error_play_failed_invalid_state_msg". Each reason is a separate entry.
     	/// </summary>
     	public static readonly ILocalizedString animationErrorCoroutineInvocationFailedMsg = new LocalizedString("animation_error_coroutine_invocation_failed_msg");
     	public static readonly ILocalizedString animationErrorPlayFailedMsg = new LocalizedString("animation_error_play_failed_msg");
     	public static readonly ILocalizedString animationErrorPlayFailedAnimationNotFoundMsg = new LocalizedString("animation_error_play_failed_animation_not_found_msg");
     	public static readonly ILocalizedString animationErrorAnimatedViewParentNotFoundMsg = new LocalizedString("animation_error_animated_view_parent_not_found_msg");
     	public static readonly ILocalizedString animationErrorPlayFailedInvalidStateMsg = new LocalizedString("animation_error_play_failed_invalid_state_msg");
     	public static readonly ILocalizedString animationErrorAnimatedViewNotFoundMsg = new LocalizedString("animation_error_animated_view_not_found_msg");
     	public static readonly ILocalizedString animationErrorAnimationInterruptedMsg = new LocalizedString("animation_error_animation_interrupted_msg");
     	public static readonly ILocalizedString animationErrorSetTriggerFailedMsg = new LocalizedString("animation_error_set_trigger_failed_msg");
     	public static readonly ILocalizedString animationErrorPlayFailedTweenCreationFailedMsg = new LocalizedString("animation_error_play_failed_tween_creation_failed_msg");
     	/// <summary>
     	/// Two camera error keys, move and zoom, share the prefix "camera_error_".
     	/// </summary>
     	public static readonly ILocalizedString cameraErrorMoveFailedMsg = new LocalizedString("camera_error_move_failed_msg");
     	public static readonly ILocalizedString cameraErrorZoomFailedMsg = new LocalizedString("camera_error_zoom_failed_msg");
     	/// <summary>
     	/// Six view error keys. One of them, "view_error_translate_failed", lacks the "_msg" ending
     	/// the others carry.
     	/// </summary>
     	public static readonly ILocalizedString viewErrorSetActiveFailedMsg = new LocalizedString("view_error_set_active_failed_msg");
     	public static readonly ILocalizedString viewErrorSetUiActiveFailedMsg = new LocalizedString("view_error_set_ui_active_failed_msg");
     	public static readonly ILocalizedString viewErrorTranslateFailed = new LocalizedString("view_error_translate_failed");
     	public static readonly ILocalizedString viewErrorSceneViewNotFoundMsg = new LocalizedString("view_error_scene_view_not_found_msg");
     	public static readonly ILocalizedString viewErrorViewNotFoundMsg = new LocalizedString("view_error_view_not_found_msg");
     	public static readonly ILocalizedString viewErrorObjectOnSceneNotFoundMsg = new LocalizedString("view_error_object_on_scene_not_found_msg");
     	/// <summary>
     	/// Seven window error keys share the prefix "window_error_". They are separate from the
     	/// "window_lives_" and "window_rate_app_" keys above, which share only the first word.
     	/// </summary>
     	public static readonly ILocalizedString windowErrorInterruptedMsg = new LocalizedString("window_error_interrupted_msg");
     	public static readonly ILocalizedString windowErrorPrepareFailedMsg = new LocalizedString("window_error_prepare_failed_msg");
     	public static readonly ILocalizedString windowErrorWindowIsOpenedMsg = new LocalizedString("window_error_window_is_opened_msg");
     	public static readonly ILocalizedString windowErrorWindowCorruptedOrNotReadyMsg = new LocalizedString("window_error_window_corrupted_or_not_ready_msg");
     	public static readonly ILocalizedString windowErrorWindowDataNotLoadedMsg = new LocalizedString("window_error_window_data_not_loaded_msg");
     	public static readonly ILocalizedString windowErrorWindowCloseFailedMsg = new LocalizedString("window_error_window_close_failed_msg");
     	public static readonly ILocalizedString windowErrorProductDataFailedMsg = new LocalizedString("window_error_product_data_failed_msg");
     	/// <summary>
     	/// Six UI error keys. Two required-view keys add a location-label or chapter-title part to
     	/// the key, so each gets its own entry.
     	/// </summary>
     	public static readonly ILocalizedString uiErrorNotDefinedMsg = new LocalizedString("ui_error_not_defined_msg");
     	public static readonly ILocalizedString uiErrorRequiredViewNotDefinedMsd = new LocalizedString("ui_error_required_view_not_defined_msd");
     	public static readonly ILocalizedString uiErrorRequiredViewNotDefinedLocationLabelMsg = new LocalizedString("ui_error_required_view_not_defined_location_label_msg");
     	public static readonly ILocalizedString uiErrorRequiredViewNotDefinedChapterTitleMsg = new LocalizedString("ui_error_required_view_not_defined_chapter_title_msg");
     	public static readonly ILocalizedString uiErrorFailShowInfoOverLocationMsg = new LocalizedString("ui_error_fail_show_info_over_location_msg");
     	public static readonly ILocalizedString uiErrorResourcesLoadFailedMsg = new LocalizedString("ui_error_resources_load_failed_msg");
     	/// <summary>
     	/// Eight product error keys, ending with the in-app purchasing initialization key, which
     	/// has no "_msg" ending. The "in_app_error_" keys further down are a separate group.
     	/// </summary>
     	public static readonly ILocalizedString productErrorNotFoundMsg = new LocalizedString("product_error_not_found_msg");
     	public static readonly ILocalizedString productErrorLoadFailedMsg = new LocalizedString("product_error_load_failed_msg");
     	public static readonly ILocalizedString productErrorInvalidResultTypeMsg = new LocalizedString("product_error_invalid_result_type_msg");
     	public static readonly ILocalizedString productErrorCantCreateProductByDataMsg = new LocalizedString("product_error_cant_create_product_by_data_msg");
     	public static readonly ILocalizedString productErrorUniqueRequiredMsg = new LocalizedString("product_error_unique_required_msg");
     	public static readonly ILocalizedString productErrorLoadPricesFailedMsg = new LocalizedString("product_error_load_prices_failed_msg");
     	public static readonly ILocalizedString productErrorCantGetStoredProductMsg = new LocalizedString("product_error_cant_get_stored_product_msg");
     	public static readonly ILocalizedString productErrorInitializeInAppPurchasingFailed = new LocalizedString("product_error_initialize_in_app_purchasing_failed");
     	/// <summary>
     	/// Seven purchase error keys share the prefix "purchase_error_". Two of them concern a lack
     	/// of money and are separate from "service_error_not_enough_money_msg" and
     	/// "not_enough_money_text".
     	/// </summary>
     	public static readonly ILocalizedString purchaseErrorNotEnoughMoneyMsg = new LocalizedString("purchase_error_not_enough_money_msg");
     	public static readonly ILocalizedString purchaseErrorRealPurchaseProductRequestFailedMsg = new LocalizedString("purchase_error_real_purchase_product_request_failed_msg");
     	public static readonly ILocalizedString purchaseErrorCoinsPurchaseRequestFailedMsg = new LocalizedString("purchase_error_coins_purchase_request_failed_msg");
     	public static readonly ILocalizedString purchaseErrorProductCheckoutFailedPurchaseCheckoutNotFoundMsg = new LocalizedString("purchase_error_product_checkout_failed_purchase_checkout_not_found_msg");
     	public static readonly ILocalizedString purchaseErrorPurchaseFailedInvalidCurrencyTypeMsg = new LocalizedString("purchase_error_purchase_failed_invalid_currency_type_msg");
     	public static readonly ILocalizedString purchaseErrorPlayerHasNotEnoughMoneyMsg = new LocalizedString("purchase_error_player_has_not_enough_money_msg");
     	public static readonly ILocalizedString purchaseErrorRealPurchaseCancelledMsg = new LocalizedString("purchase_error_real_purchase_cancelled_msg");
     	/// <summary>
     	/// Single-key groups for localization, location, embedded-script, bank and tutorial errors
     	/// follow. Each has its own prefix ahead of "_error_".
     	/// </summary>
     	public static readonly ILocalizedString localizationErrorLoadFailedMsg = new LocalizedString("localization_error_load_failed_msg");
     	public static readonly ILocalizedString locationErrorScenesNotDefinedMsg = new LocalizedString("location_error_scenes_not_defined_msg");
     	public static readonly ILocalizedString locationErrorUnknownMsg = new LocalizedString("location_error_unknown_msg");
     	/// <summary>
     	/// Three embedded error keys share the prefix "embedded_error_" and cover unknown,
     	/// invalid-script and calling-function cases.
     	/// </summary>
     	public static readonly ILocalizedString embeddedErrorUnknownMsg = new LocalizedString("embedded_error_unknown_msg");
     	public static readonly ILocalizedString embeddedErrorInvalidScriptMsg = new LocalizedString("embedded_error_invalid_script_msg");
     	public static readonly ILocalizedString embeddedErrorCallingFunctionMsg = new LocalizedString("embedded_error_calling_function_msg");
     	/// <summary>
     	/// Three bank error keys share the prefix "bank_error_".
     	/// </summary>
     	public static readonly ILocalizedString bankErrorProductsAreNotLoadedMsg = new LocalizedString("bank_error_products_are_not_loaded_msg");
     	public static readonly ILocalizedString bankErrorLoadFailedMsg = new LocalizedString("bank_error_load_failed_msg");
     	public static readonly ILocalizedString bankErrorIncompatibleProductTypeMsg = new LocalizedString("bank_error_incompatible_product_type_msg");
     	/// <summary>
     	/// Two tutorial error keys. Neither has the "_msg" ending.
     	/// </summary>
     	public static readonly ILocalizedString tutorialErrorTutorialWindowShowFailed = new LocalizedString("tutorial_error_tutorial_window_show_failed");
     	public static readonly ILocalizedString tutorialErrorCantSetupTutorial = new LocalizedString("tutorial_error_cant_setup_tutorial");
     	/// <summary>
     	/// Key "sqlite_error_cant_create_tables_msg" becomes sqliteErrorCantCreateTablesMsg.
     	/// "sqlite" stays one lowercase word because the key has no underscore inside it.
     	/// </summary>
     	public static readonly ILocalizedString sqliteErrorCantCreateTablesMsg = new LocalizedString("sqlite_error_cant_create_tables_msg");
     	/// <summary>
     	/// The service error keys share the prefix "service_error_". Their wording overlaps with
     	/// purchase and game keys elsewhere, for example on not having enough money or stars, but
     	/// each field wraps only its own key.
     	/// </summary>
     	public static readonly ILocalizedString serviceErrorLoadDataFailedMsg = new LocalizedString("service_error_load_data_failed_msg");
     	public static readonly ILocalizedString serviceErrorSaveDataFailedMsg = new LocalizedString("service_error_save_data_failed_msg");
     	public static readonly ILocalizedString serviceErrorOnlyPurchaseByCoinsSupportedMsg = new LocalizedString("service_error_only_purchase_by_coins_supported_msg");
     	public static readonly ILocalizedString serviceErrorNotEnoughMoneyMsg = new LocalizedString("service_error_not_enough_money_msg");
     	public static readonly ILocalizedString serviceErrorNotSupportedPurchaseItemTypeMsg = new LocalizedString("service_error_not_supported_purchase_item_type_msg");
     	public static readonly ILocalizedString serviceErrorCantConsumeProductMsg = new LocalizedString("service_error_cant_consume_product_msg");
     	public static readonly ILocalizedString serviceErrorProductNotFoundMsg = new LocalizedString("service_error_product_not_found_msg");
     	public static readonly ILocalizedString serviceErrorMultipleEntriesForSingleLoadMsg = new LocalizedString("service_error_multiple_entries_for_single_load_msg");
     	public static readonly ILocalizedString serviceErrorInvalidProductDataMsg = new LocalizedString("service_error_invalid_product_data_msg");
     	public static readonly ILocalizedString serviceErrorInventoryItemNotAvailableFailedMsg = new LocalizedString("service_error_inventory_item_not_available_failed_msg");
     	public static readonly ILocalizedString serviceErrorIncorrectInvestigationStateMsg = new LocalizedString("service_error_incorrect_investigation_state_msg");
     	public static readonly ILocalizedString serviceErrorActiveMissionIsEmptyMsg = new LocalizedString("service_error_active_mission_is_empty_msg");
     	public static readonly ILocalizedString serviceErrorChapterMoreThenChaptersCountMsg = new LocalizedString("service_error_chapter_more_then_chapters_count_msg");
     	public static readonly ILocalizedString serviceErrorNextSeasonIsNotExistMsg = new LocalizedString("service_error_next_season_is_not_exist_msg");
     	public static readonly ILocalizedString serviceErrorChaptersCountIsUnknownMsg = new LocalizedString("service_error_chapters_count_is_unknown_msg");
     	public static readonly ILocalizedString serviceErrorNotEnoughStarsMsg = new LocalizedString("service_error_not_enough_stars_msg");
     	public static readonly ILocalizedString serviceErrorCurrentMissionIsEmptyMsg = new LocalizedString("service_error_current_mission_is_empty_msg");
     	public static readonly ILocalizedString serviceErrorActionDoesNotMatchMsg = new LocalizedString("service_error_action_does_not_match_msg");
     	public static readonly ILocalizedString serviceErrorPrizeAlreadyIsGotMsg = new LocalizedString("service_error_prize_already_is_got_msg");
     	public static readonly ILocalizedString serviceErrorGameNotFoundMsg = new LocalizedString("service_error_game_not_found_msg");
     	public static readonly ILocalizedString serviceErrorGameAlreadyFinishedMsg = new LocalizedString("service_error_game_already_finished_msg");
     	public static readonly ILocalizedString serviceErrorActiveMissionTimerAlreadyStartedMsg = new LocalizedString("service_error_active_mission_timer_already_started_msg");
     	public static readonly ILocalizedString serviceErrorFinishGameFailedMsg = new LocalizedString("service_error_finish_game_failed_msg");
     	public static readonly ILocalizedString serviceErrorOnlyPruchaseByRealSupportedMsg = new LocalizedString("service_error_only_pruchase_by_real_supported_msg");
     	public static readonly ILocalizedString serviceErrorSaveActionLogFailedMsg = new LocalizedString("service_error_save_action_log_failed_msg");
     	public static readonly ILocalizedString serviceErrorMissionTimerNotStartedMsg = new LocalizedString("service_error_mission_timer_not_started_msg");
     	/// <summary>
     	/// Two settings error keys. The "settings_error_" prefix keeps them apart from the
     	/// "settings_window_" label keys above.
     	/// </summary>
     	public static readonly ILocalizedString settingsErrorCantGetPushNotificationPermissionInfoMsg = new LocalizedString("settings_error_cant_get_push_notification_permission_info_msg");
     	public static readonly ILocalizedString settingsErrorFetchRemoteSettingFailedMsg = new LocalizedString("settings_error_fetch_remote_setting_failed_msg");
     	/// <summary>
     	/// Key "prize_error_consume_prize_failed_invalid_prize_type_msg". It is the only prize
     	/// error key.
     	/// </summary>
     	public static readonly ILocalizedString prizeErrorConsumePrizeFailedInvalidPrizeTypeMsg = new LocalizedString("prize_error_consume_prize_failed_invalid_prize_type_msg");
     	/// <summary>
     	/// The game error keys share the prefix "game_error_". Most end in "_msg", but the
     	/// add-moves window and prepare-assets keys do not. The next key starts with
     	/// "gameplay_error_", so it falls outside a search on "game_error_".
     	/// </summary>
     	public static readonly ILocalizedString gameErrorLevelDataLoadFailedMsg = new LocalizedString("game_error_level_data_load_failed_msg");
     	public static readonly ILocalizedString gameErrorGoalsCreationFailedMsg = new LocalizedString("game_error_goals_creation_failed_msg");
     	public static readonly ILocalizedString gameErrorAccumulativeBonusCreationFailedMsg = new LocalizedString("game_error_accumulative_bonus_creation_failed_msg");
     	public static readonly ILocalizedString gameErrorNotEnoughLivesMsg = new LocalizedString("game_error_not_enough_lives_msg");
     	public static readonly ILocalizedString gameErrorBoosterPurchase = new LocalizedString("game_error_booster_purchase");
     	public static readonly ILocalizedString gameErrorSceneViewNotFoundFailedMsg = new LocalizedString("game_error_scene_view_not_found_failed_msg");
     	public static readonly ILocalizedString gameErrorShowGameScreenFailedMsg = new LocalizedString("game_error_show_game_screen_failed_msg");
     	public static readonly ILocalizedString gameErrorStartGameRequestFailedMsg = new LocalizedString("game_error_start_game_request_failed_msg");
     	public static readonly ILocalizedString gameErrorShowPurchaseBoosterConfirmationFailedMsg = new LocalizedString("game_error_show_purchase_booster_confirmation_failed_msg");
     	public static readonly ILocalizedString gameErrorStartGameRequestFailedDataIsEmptyMsg = new LocalizedString("game_error_start_game_request_failed_data_is_empty_msg");
     	public static readonly ILocalizedString gameErrorFinishGameRequestFailedMsg = new LocalizedString("game_error_finish_game_request_failed_msg");
     	public static readonly ILocalizedString gameErrorLevelUnavailableMsg = new LocalizedString("game_error_level_unavailable_msg");
     	public static readonly ILocalizedString gameErrorShowLivesWindowFailedMsg = new LocalizedString("game_error_show_lives_window_failed_msg");
     	public static readonly ILocalizedString gameErrorGameParamsCreationFailedMsg = new LocalizedString("game_error_game_params_creation_failed_msg");
     	public static readonly ILocalizedString gameErrorShowStartLevelWindowFailedMsg = new LocalizedString("game_error_show_start_level_window_failed_msg");
     	public static readonly ILocalizedString gameErrorGameStartFailedMsg = new LocalizedString("game_error_game_start_failed_msg");
     	public static readonly ILocalizedString gameErrorShowLocationFailedMsg = new LocalizedString("game_error_show_location_failed_msg");
     	public static readonly ILocalizedString gameErrorStartLevelFailedMsg = new LocalizedString("game_error_start_level_failed_msg");
     	public static readonly ILocalizedString gameErrorAlreadyPlayingMsg = new LocalizedString("game_error_already_playing_msg");
     	public static readonly ILocalizedString gameErrorShowAddMovesWindow = new LocalizedString("game_error_show_add_moves_window");
     	public static readonly ILocalizedString gameErrorPrepareAssetsFailed = new LocalizedString("game_error_prepare_assets_failed");
     	public static readonly ILocalizedString gameplayErrorPlayAnimationFailedMsg = new LocalizedString("gameplay_error_play_animation_failed_msg");
     	/// <summary>
     	/// Six Facebook error keys share the prefix "facebook_error_". As with every field here,
     	/// each field name reproduces its key exactly under the camelCase rule.
     	/// </summary>
     	public static readonly ILocalizedString facebookErrorInitializeFailedMsg = new LocalizedString("facebook_error_initialize_failed_msg");
     	public static readonly ILocalizedString facebookErrorLoginFailedMsg = new LocalizedString("facebook_error_login_failed_msg");
     	public static readonly ILocalizedString facebookErrorRefreshAccessTokenFailedMsg = new LocalizedString("facebook_error_refresh_access_token_failed_msg");
     	public static readonly ILocalizedString facebookErrorMissingRequierdPermissionsMsg = new LocalizedString("facebook_error_missing_requierd_permissions_msg");
     	public static readonly ILocalizedString facebookErrorMissignAccessTokenMsg = new LocalizedString("facebook_error_missign_access_token_msg");
     	public static readonly ILocalizedString facebookErrorInitializeIsRequiredMsg = new LocalizedString("facebook_error_initialize_is_required_msg");
     	/// <summary>
     	/// Two single keys: one inventory error and one error-handler error. Each has its own
     	/// prefix.
     	/// </summary>
     	public static readonly ILocalizedString inventoryErrorIncorrectGameStateMsg = new LocalizedString("inventory_error_incorrect_game_state_msg");
     	public static readonly ILocalizedString errorHandlerErrorShowErrorFailedMsg = new LocalizedString("error_handler_error_show_error_failed_msg");
     	/// <summary>
     	/// Six push-notification error keys share the prefix "push_notification_error_". Disabled
     	/// and disallowed are separate entries.
     	/// </summary>
     	public static readonly ILocalizedString pushNotificationErrorInitializeFailedMsg = new LocalizedString("push_notification_error_initialize_failed_msg");
     	public static readonly ILocalizedString pushNotificationErrorInitializeIsRequiredMsg = new LocalizedString("push_notification_error_initialize_is_required_msg");
     	public static readonly ILocalizedString pushNotificationErrorDisabledMsg = new LocalizedString("push_notification_error_disabled_msg");
     	public static readonly ILocalizedString pushNotificationErrorDisallowedMsg = new LocalizedString("push_notification_error_disallowed_msg");
     	public static readonly ILocalizedString pushNotificationErrorSetupFailedMsg = new LocalizedString("push_notification_error_setup_failed_msg");
     	public static readonly ILocalizedString pushNotificationErrorOfferEnableFailedMsg = new LocalizedString("push_notification_error_offer_enable_failed_msg");
     	/// <summary>
     	/// Seven in-app error keys share the prefix "in_app_error_". "in_app" becomes InApp in the
     	/// field names, each word capitalized after the first.
     	/// </summary>
     	public static readonly ILocalizedString inAppErrorInitializeFailedMsg = new LocalizedString("in_app_error_initialize_failed_msg");
     	public static readonly ILocalizedString inAppErrorPurchaseFailedMsg = new LocalizedString("in_app_error_purchase_failed_msg");
     	public static readonly ILocalizedString inAppErrorPurchaseCancelledMsg = new LocalizedString("in_app_error_purchase_cancelled_msg");
     	public static readonly ILocalizedString inAppErrorProductNotFoundMsg = new LocalizedString("in_app_error_product_not_found_msg");
     	public static readonly ILocalizedString inAppErrorProductNotAvailableForPurchaseMsg = new LocalizedString("in_app_error_product_not_available_for_purchase_msg");
     	public static readonly ILocalizedString inAppErrorFetchFailedMsg = new LocalizedString("in_app_error_fetch_failed_msg");
     	public static readonly ILocalizedString inAppErrorInitializeIsRequiredMsg = new LocalizedString("in_app_error_initialize_is_required_msg");
     	/// <summary>
     	/// Five audio error keys share the prefix "audio_error_". Music start, music stop and
     	/// sound-effect failures each have their own key.
     	/// </summary>
     	public static readonly ILocalizedString audioErrorRequestedMusicIsAlreadyPlayingMsg = new LocalizedString("audio_error_requested_music_is_already_playing_msg");
     	public static readonly ILocalizedString audioErrorLoadAudioClipFailedMsg = new LocalizedString("audio_error_load_audio_clip_failed_msg");
     	public static readonly ILocalizedString audioErrorStartPlayingMusicFailedMsg = new LocalizedString("audio_error_start_playing_music_failed_msg");
     	public static readonly ILocalizedString audioErrorStopPlayingMusicFailedMsg = new LocalizedString("audio_error_stop_playing_music_failed_msg");
     	public static readonly ILocalizedString audioErrorPlaySoundEffectFailedMsg = new LocalizedString("audio_error_play_sound_effect_failed_msg");
     	/// <summary>
     	/// Four diagnostic error keys. Keys about a not-initialized API and about sending a report
     	/// are separate from "diagnostic_error_send_bug_report_failed_msg".
     	/// </summary>
     	public static readonly ILocalizedString diagnosticErrorApiInitializationFailedMsg = new LocalizedString("diagnostic_error_api_initialization_failed_msg");
     	public static readonly ILocalizedString diagnosticErrorSendBugReportFailedMsg = new LocalizedString("diagnostic_error_send_bug_report_failed_msg");
     	public static readonly ILocalizedString diagnosticErrorApiNotInitializedMsg = new LocalizedString("diagnostic_error_api_not_initialized_msg");
     	public static readonly ILocalizedString diagnosticErrorReportSendingMsg = new LocalizedString("diagnostic_error_report_sending_msg");
     	/// <summary>
     	/// Two scene-save error keys share the prefix "scene_save_error_". They are separate from
     	/// "investigation_error_save_scene_failed_msg".
     	/// </summary>
     	public static readonly ILocalizedString sceneSaveErrorEntityRestoreFailedMsg = new LocalizedString("scene_save_error_entity_restore_failed_msg");
     	public static readonly ILocalizedString sceneSaveErrorParseJsonDataFailedMsg = new LocalizedString("scene_save_error_parse_json_data_failed_msg");
     	/// <summary>
     	/// Five video error keys share the prefix "video_error_". The intro-related keys are
     	/// separate from the general playing-failed key.
     	/// </summary>
     	public static readonly ILocalizedString videoErrorLoadFailedMsg = new LocalizedString("video_error_load_failed_msg");
     	public static readonly ILocalizedString videoErrorPrepareFailedMsg = new LocalizedString("video_error_prepare_failed_msg");
     	public static readonly ILocalizedString videoErrorPlayingFailedMsg = new LocalizedString("video_error_playing_failed_msg");
     	public static readonly ILocalizedString videoErrorPlayingIntroFailedMsg = new LocalizedString("video_error_playing_intro_failed_msg");
     	public static readonly ILocalizedString videoErrorDisableShowIntroFailedMsg = new LocalizedString("video_error_disable_show_intro_failed_msg");
     	/// <summary>
     	/// Two hint error keys close the table. The prefix "hint_error_" separates them from the
     	/// "preloader_hint_" keys, so a new entry placed after these still follows the same
     	/// key-to-field rule.
     	/// </summary>
     	public static readonly ILocalizedString hintErrorShowCommonMsg = new LocalizedString("hint_error_show_common_msg");
     	public static readonly ILocalizedString hintErrorPrepareFailedMsg = new LocalizedString("hint_error_prepare_failed_msg");
}
}
