using pumpkin.db;
using pumpkin.db.ex;
using UnityEngine;

public partial class PaymentBonusRewardManager : ScriptableObject
{
    static private PaymentBonusRewardManager _instance = null;

    [SerializeField]
    private PaymentBonusReward[] _data = new PaymentBonusReward[0];
    public PaymentBonusReward[] data { get { return _data; } }

	
    static public PaymentBonusRewardManager instance
	{
		get
		{
			return LoadInstance();
		}
	}

	static private PaymentBonusRewardManager LoadInstance()
	{
		if(_instance == null)
		{
			_instance = CreateInstanceWithLanguage(GameConfig.instance.language);
			
			if(_instance == null)
			{
				_instance = CreateInstanceWithLanguage(VALRITOLanguage.Chinese_CN);
			}
			
			if(_instance != null)
			{
                // The reload handler OnUnload is referenced here but defined in another part of
                // this partial class.
                EventGenerator.instance.OnUpdateLanguage += (_instance.OnUnload);
			}
		}

        return _instance;
    }

    static private PaymentBonusRewardManager CreateInstanceWithLanguage(VALRITOLanguage language)
    {
        string postfix = (language == VALRITOLanguage.Chinese_CN) ? "paymentbonusreward_cn" : "paymentbonusreward_cn" + language.ToString();

        string assetbundleName = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", postfix);
        return ResourceManager.LoadResourceFromAssetBundle<PaymentBonusRewardManager>(assetbundleName, postfix);
    }
}

public class PaymentBonusRewardManager_CN : PaymentBonusRewardManager
{
}
