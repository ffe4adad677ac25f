// Stand-in for SFSLitJson, the LitJson bundled with the SmartFoxServer client: hands on to the LitJson package.
namespace SFSLitJson {
	public static class JsonMapper {
		public static T ToObject<T>(string json) => LitJson.JsonMapper.ToObject<T>(json);
	}
}
