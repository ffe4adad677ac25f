// Stand-in for SFSLitJson, the SmartFox client's LitJson: hands on to the LitJson package.
namespace SFSLitJson {
	public static class JsonMapper {
		public static T ToObject<T>(string json) => LitJson.JsonMapper.ToObject<T>(json);
	}
}
