/// <summary>
/// Base64 for the server requests.
/// </summary>
public class UseBase64
{
	/// <summary>
	/// Standard Base64 of the UTF-8 bytes of str; "" gives "".
	/// </summary>
	public static string encode(string str)
	{
		return System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(str));
	}
}
