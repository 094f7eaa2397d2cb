/*
 * In Awake, removes this object when its flag for the current quality level is false, destroying
 * it or, if destroy is off, only deactivating it. The level is checked only once.
 */
using UnityEngine;

public class QualityEnabler : MonoBehaviour 
{
	public bool enabledOnLow = true;
	public bool enabledOnMedium = true;
	public bool enabledOnHigh = true;
	public bool destroy = true;

	void Awake()
	{
		QualityManager.QualityState quality = QualityManager.qualityState;

		bool exit = false;

		if(quality == QualityManager.QualityState.low && !enabledOnLow ||
		   quality == QualityManager.QualityState.medium && !enabledOnMedium ||
		   quality == QualityManager.QualityState.high && !enabledOnHigh)
		{
			exit = true;
		}
		
		
		if(exit)
		{
			if(destroy)
			{
				Destroy(gameObject);
			}
			else
			{
				gameObject.SetActive(false);
			}
		}
	}
}
