/*
 * Checks the anti-cheat toolkit's ObscuredInt, which keeps only an encrypted form of its value.
 * The tests cover arithmetic and comparison, changing the crypto key, and the cheating detector's
 * single report when the hidden field is overwritten.
 */
using System.Reflection;
using CodeStage.AntiCheat.Detectors;
using CodeStage.AntiCheat.ObscuredTypes;
using Xunit;

// Job 38: obscured values hold, change and compare their values, and tampering is detected as the code checks.
public class ObscuredValuesTests
{
	[Fact]
	public void HoldsChangesAndComparesWithoutKeepingThePlainValue()
	{
		ObscuredInt gold = 41;
		// Increment and decrement work on the decrypted value and store the result encrypted
		// again.
		gold++;

		Assert.Equal(42, (int)gold);
		Assert.Equal("42", gold.ToString());
		Assert.True(gold.Equals((ObscuredInt)42));
		// The stored form differs from the plain 42.
		Assert.NotEqual(42, gold.GetEncrypted());
		gold--;
		Assert.Equal(41, (int)gold);
	}

	[Fact]
	public void ValuesSurviveANewCryptoKey()
	{
		ObscuredInt before = 1000;
		// Values made before the key change still decrypt correctly, and they compare equal to
		// values made after it.
		ObscuredInt.SetNewCryptoKey(1234);
		try
		{
			ObscuredInt after = 1000;
			Assert.Equal(1000, (int)before);
			Assert.True(before.Equals(after));

			before.ApplyNewCryptoKey();
			// Once the new key is applied, the stored form is the plain value XORed with that key,
			// 1000 ^ 1234.
			Assert.Equal(1000 ^ 1234, before.GetEncrypted());
		}
		finally
		{
			ObscuredInt.SetNewCryptoKey(0);
		}
		Assert.Equal(1000 ^ 444444, ObscuredInt.Encrypt(1000));
	}

	[Fact]
	public void ChangedMemoryIsReportedOnceWhileTheDetectorRuns()
	{
		int detections = 0;
		// The callback counts reports, so the test can tell one report from several.
		ObscuredCheatingDetector.StartDetection(() => detections++);
		ObscuredInt lives = 3;
		Assert.Equal(3, (int)lives);
		Assert.Equal(0, detections);

		// ObscuredInt is a struct, so its field is set on a boxed copy, which is then unboxed back
		// into lives.
		object boxed = lives;
		// Writing a validly encrypted 99 into hiddenValue behind the type's back is the tampering
		// the detector looks for.
		typeof(ObscuredInt).GetField("hiddenValue", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(boxed, ObscuredInt.Encrypt(99));
		lives = (ObscuredInt)boxed;

		// The tampered value still decrypts to 99, and reading it triggers exactly one report.
		Assert.Equal(99, (int)lives);
		Assert.Equal(1, detections);
		// After reporting, the detector is no longer running.
		Assert.False(ObscuredCheatingDetector.IsRunning);
	}
}
