/*
 * A region enum plus an extension that gives its code: Undefined yields an empty string and any
 * other member its name upper-cased, so Ru gives "RU" and Default gives "DEFAULT".
 */
namespace Zalrelor.Sherlock.Game.Controller.Localization {
	public enum LocaleRegion {
        Undefined = 0,
		Ru,
		Us,
        Default,
		By,
		Ua,
		Md,
	}

    public static class LocaleRegionExtension {
        public static string GetCode(this LocaleRegion region) {
            if (region == LocaleRegion.Undefined) {
                return string.Empty;
            }

            return region.ToString().ToUpper();
        }
    }
}
