/*
 * A lazily created singleton. decode turns Base64 into UTF-8 text and XORs each character with the
 * repeating KEY, while encode applies the same XOR before the Base64 step.
 */
using System;
using System.Text;

	public class EncryptManager
	{
		public const string KEY = "CCxXnF";
		private static EncryptManager instance;

		public static EncryptManager getInstance()
		{
			if (instance == null)
				instance = new EncryptManager();
			return instance;
		}

		public string decode(string text){
			// Malformed Base64 throws here, outside xorMessage's try, so the exception reaches the
			// caller.
			byte[] decoded = Convert.FromBase64String(text);
			return xorMessage(Encoding.UTF8.GetString(decoded));
		}

		public string encode (string text) {
			byte[] bytesToEncode = Encoding.UTF8.GetBytes(xorMessage(text));
			return Convert.ToBase64String(bytesToEncode);
		}

		private string xorMessage(string message){
			try{
				if (message == null)
					return null;
				char[] keyArray = KEY.ToCharArray();
				char[] messageArray = message.ToCharArray();
				int length = messageArray.Length;
				int keyLength = keyArray.Length;
				char[] output = new char[length];

				for (int i = 0; i < length; i++)
				{
					// The key wraps every six characters, so index 7 uses key index 1. XOR-ing
					// twice with the same key restores the characters.
					output[i] = (char)(messageArray[i] ^ keyArray[i % keyLength]);
				}

				messageArray = null;
				keyArray = null;

				return new string(output);
			}catch(Exception e){
				return null;
			}
		}
	}
