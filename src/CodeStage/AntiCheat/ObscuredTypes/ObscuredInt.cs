using CodeStage.AntiCheat.Detectors;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

#pragma warning disable 0660,0661

namespace CodeStage.AntiCheat.ObscuredTypes
{
	/// <summary>
	/// <para>Drop-in replacement for the regular <b>int</b> to store variables in modified encrypted state to prevent in-memory hacks.</para>
	/// <para>Consume a little more CPU resources and memory than regular variables, so use it wisely.</para>
	/// </summary>
	[System.Serializable]
	public struct ObscuredInt : System.IFormattable, System.IEquatable<ObscuredInt>
	{
		[SerializeField] int currentCryptoKey;
		[SerializeField]
#if !ACTK_ENABLE_SAVE_COMPATIBILITY && UNITY_EDITOR
		[ReadOnly]
#endif
		int hiddenValue;
		[SerializeField]
#if !ACTK_ENABLE_SAVE_COMPATIBILITY && UNITY_EDITOR
		[ReadOnly]
#endif
		int fakeValue;
		[SerializeField] bool inited;

		Queue<string> encLogQueue;
		Queue<string> decLogQueue;

        static int idCount = 0;

        ObscuredInt(int value)
        {
            currentCryptoKey = cryptoKey;
            hiddenValue = value;
            fakeValue = 0;
            inited = true;

            encLogQueue = new Queue<string>();
            decLogQueue = new Queue<string>();

            GameLogObject gloEnc = new GameLogObject();
            GameLogObject.Log(gloEnc, string.Format("const current : {0}, value : {1}", currentCryptoKey, hiddenValue));
            AddEncLog(gloEnc);
        }

		static int cryptoKey = 444444;

		public string GetLogString()
		{
			if(encLogQueue != null && decLogQueue != null)
			{
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.AppendLine("\nEnc Log");
				foreach (var item in encLogQueue)
				{
					stringBuilder.AppendLine(item);
				}

				stringBuilder.AppendLine("\nDec Log");
				foreach (var item in decLogQueue)
				{
					stringBuilder.AppendLine(item);
				}

				return stringBuilder.ToString();
			}

			return string.Empty;
		}

        void AddDecLog(GameLogObject log)
        {
            if (log == null)
            {
                return;
            }

            if (decLogQueue != null)
            {
                decLogQueue.Enqueue(log.ToString());

                if (decLogQueue.Count > 10)
                {
                    decLogQueue.Dequeue();
                }
            }
        }

        void AddEncLog(GameLogObject log)
        {
            if (log == null)
            {
                return;
            }

            if (encLogQueue != null)
            {
                encLogQueue.Enqueue(log.ToString());

                if (encLogQueue.Count > 10)
                {
                    encLogQueue.Dequeue();
                }
            }
        }

        /// <summary>
        /// Sets new crypto key used to encrypt all the ObscuredInt variables.
        /// All values that were encrypted with old key, transparently decrypted with that old key,
        /// so it is advised to apply new key only to empty variables or call SetNewCryptoKey()
        /// right after reassigning values.
        /// A key of 0 restores the default key.
        /// </summary>
        /// <param name="newKey">New key to use in encryption</param>
        public static void SetNewCryptoKey(int newKey)
		{
			cryptoKey = newKey;
			if (cryptoKey == 0)
				cryptoKey = 444444;
		}

        /// <summary>
        /// Encrypts specified value with the current static crypto key.
        /// </summary>
        /// <param name="value">Value to encrypt</param>
        /// <returns>Encrypted value</returns>
        public static int Encrypt(int value, GameLogObject encLog = null)
        {
            return Encrypt(value, 0, encLog);
        }

        /// <summary>
        /// Encrypts specified value with provided crypto key.
        /// </summary>
        /// <param name="value">Value to encrypt</param>
        /// <param name="key">Key to use in encryption</param>
        /// <returns>Encrypted value</returns>
        public static int Encrypt(int value, int key, GameLogObject encLog = null)
        {
            GameLogObject.Log(encLog, string.Format("<Enc.Start> input1 : {0}, input2 : {1}", value, key));

            int returnValue = 0;
            if (key == 0)
            {
			    returnValue = value ^ cryptoKey;
                GameLogObject.Log(encLog, string.Format("    input2 0, return : {0}, val : {1}, val2 : {2}", returnValue, value, cryptoKey));
            }
            else
            {
                returnValue = value ^ key;
                GameLogObject.Log(encLog, string.Format("    return : {0}, val : {1}, val2 : {2}", returnValue, value, key));
            }
            GameLogObject.Log(encLog, string.Format("<Enc.End> returnValue : {0}", returnValue));

            return returnValue;
        }

        /// <summary>
        /// Decrypts specified value with the current static crypto key.
        /// </summary>
        /// <param name="value">Value to decrypt</param>
        /// <returns>Decrypted value</returns>
        public static int Decrypt(int value)
        {
            return Decrypt(value, 0);
        }

        /// <summary>
        /// Decrypts specified value with provided crypto key.
        /// </summary>
        /// <param name="value">Value to decrypt</param>
        /// <param name="key">Key to use in decryption</param>
        /// <returns>Decrypted value</returns>
        public static int Decrypt(int value, int key, GameLogObject decLog = null, float currentTime = 0)
        {
            GameLogObject.Log(decLog, string.Format("<Dnc.Start> input1 : {0}, input2 : {1}, time : {2}", value, key, currentTime));

            int returnValue = 0;
            if (key == 0)
            {
				returnValue = value ^ cryptoKey;
                GameLogObject.Log(decLog, string.Format("    input2 0, return : {0}, val : {1}, val2 : {2}", returnValue, value, cryptoKey));
            }
            else
            {
                returnValue = value ^ key;
                GameLogObject.Log(decLog, string.Format("    return : {0}, val : {1}, val2 : {2}", returnValue, value, key));
            }
            GameLogObject.Log(decLog, string.Format("<Dnc.End> returnValue : {0}, time : {1}", returnValue, currentTime));

            return returnValue;
        }

		/// <summary>
		/// Call this method before persisting obscured values to apply new crypto key to current value first,
		/// so that new session will ask to use new key from the beginning.
		/// 
		/// Key applies only for current value, but not affects variables that could be created later.
		/// To create more variables with new crypto key just call SetNewCryptoKey() every time you need it.
		/// </summary>
		public void ApplyNewCryptoKey()
		{
			if (currentCryptoKey != cryptoKey)
			{
				hiddenValue = Encrypt(InternalDecrypt(), cryptoKey, null);
				currentCryptoKey = cryptoKey;
			}
		}

		/// <summary>
		/// Use it if you want to get current value with different crypto key on different sessions/runs
		/// (for example, before serialization of obscured variables).
		/// In fact, it switches current value to encrypted with random crypto key state.
		/// 
		/// Key applies for current value only and not affects variables created later.
		/// </summary>
		public void RandomizeCryptoKey()
		{
			hiddenValue = InternalDecrypt();
            currentCryptoKey = Random.Range(int.MinValue, int.MaxValue);
			hiddenValue = Encrypt(hiddenValue, currentCryptoKey, null);
		}

		/// <summary>
		/// Returns encrypted underlying value for saving it to prefs, other storage or transferring via network.
		/// </summary>
		public int GetEncrypted()
		{
			ApplyNewCryptoKey();
			return hiddenValue;
		}

		/// <summary>
		/// <para>Sets new encrypted value directly from storage, prefs or network.</para>
		/// </summary>
		/// <param name="encrypted">New encrypted value to set.</param>
		public void SetEncrypted(int encrypted)
		{
			inited = true;
			hiddenValue = encrypted;

			if (ObscuredCheatingDetector.IsRunning)
				fakeValue = InternalDecrypt();
		}


		int InternalDecrypt()
        {
			if (!inited)
			{
				currentCryptoKey = cryptoKey;
				hiddenValue = Encrypt(0);
				fakeValue = 0;
				inited = true;
			}

            GameLogObject gloDec = new GameLogObject();
            int decryptedValue = Decrypt(hiddenValue, currentCryptoKey, gloDec, 0);
            AddDecLog(gloDec);

            if (ObscuredCheatingDetector.IsRunning && fakeValue != 0 && decryptedValue != fakeValue)
				ObscuredCheatingDetector.Instance.OnCheatingDetected();

			return decryptedValue;
		}

		#region object, value type and equality operators overrides
		public override bool Equals(object obj)
		{
			if (!(obj is ObscuredInt))
				return false;

			return Equals((ObscuredInt)obj);
		}

		public bool Equals(ObscuredInt obj)
		{
			if (currentCryptoKey == obj.currentCryptoKey)
				return hiddenValue == obj.hiddenValue;

			return InternalDecrypt() == obj.InternalDecrypt();
		}

		public override int GetHashCode()
		{
			return InternalDecrypt().GetHashCode();
		}

		public override string ToString()
		{
			return InternalDecrypt().ToString();
		}

        /// <summary>
        /// Returns the decrypted value, writing the calculation steps to
        /// <paramref name="logObject"/>.
        /// </summary>
        public int GetValue(GameLogObject logObject, float currentTime = 0)
        {
            InternalDecrypt();
            int value = Decrypt(hiddenValue, currentCryptoKey, logObject, currentTime);
            return value;
        }
		#endregion

		#region string formatting functions
		public string ToString(string format)
		{
			return InternalDecrypt().ToString(format);
		}

		public string ToString(System.IFormatProvider provider)
		{
			return InternalDecrypt().ToString(provider);
		}

		public string ToString(string format,System.IFormatProvider provider)
		{
			return InternalDecrypt().ToString(format,provider);
		}
		#endregion

		#region type casting operators to obscured types
		public static implicit operator ObscuredInt(int value)
		{
            GameLogObject gloEnc = new GameLogObject();
            ObscuredInt obscured = new ObscuredInt(Encrypt(value, gloEnc));
            obscured.AddEncLog(gloEnc);

            if (ObscuredCheatingDetector.IsRunning)
				obscured.fakeValue = value;

            return obscured;
		}

		public static implicit operator int(ObscuredInt value)
		{
            int decryptedValue = value.InternalDecrypt();
            return decryptedValue;
		}

		public static implicit operator ObscuredFloat(ObscuredInt value)
		{
			return (ObscuredFloat)value.InternalDecrypt();
		}

		public static implicit operator ObscuredDouble(ObscuredInt value)
		{
			return (ObscuredDouble)value.InternalDecrypt();
		}

		public static explicit operator ObscuredUInt(ObscuredInt value)
		{
			return (ObscuredUInt)value.InternalDecrypt();
		}

		#endregion

		#region in-place arithmetic operators
		public static ObscuredInt operator ++(ObscuredInt input)
        {
            int decrypted = input.InternalDecrypt() + 1;

            GameLogObject gloInc = new GameLogObject();
            input.hiddenValue = Encrypt(decrypted, input.currentCryptoKey, gloInc);
            input.AddEncLog(gloInc);

            if (ObscuredCheatingDetector.IsRunning)
                input.fakeValue = decrypted;

            return input;
        }

        public static ObscuredInt operator --(ObscuredInt input)
        {
            int decrypted = input.InternalDecrypt() - 1;

            input.hiddenValue = Encrypt(decrypted, input.currentCryptoKey);

            if (ObscuredCheatingDetector.IsRunning)
				input.fakeValue = decrypted;

			return input;
		}
		#endregion
	}
}
