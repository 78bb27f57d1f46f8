// SmartLocalization stand-in: src only imports the namespace, so it holds one placeholder type.
namespace SmartLocalization {
	internal class SmartLocalizationPlaceholder {
	}
}
