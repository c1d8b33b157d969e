/*
 * Holds one monthly-delivery gift record: its type, the count remaining, the start date and
 * whether a toast has been requested. The properties simply read and write their backing fields,
 * and CopyData builds a new instance from the current values through the constructor.
 */
using UnityEngine;
using System;

public class CoocooGiftData {
	public MonthlyDeliveryType coocooGiftType;
	
	private int _remainCount;
	public int remainCount {
		get { return _remainCount; }
		set { _remainCount = value; }
	}

	private DateTime _startDate;
	public DateTime startDate {
		get { return _startDate; }
		set { _startDate = value; }
	}

	private bool _toastRequested;
	public bool toastRequested {
		get { return _toastRequested; }
		set { _toastRequested = value; }
	}
	
	public CoocooGiftData(MonthlyDeliveryType coocooGiftType, int remainCount, DateTime startDate, bool toastRequested)
	{
		this.coocooGiftType = coocooGiftType;
		this.remainCount = remainCount;
		this.startDate = startDate;
		this.toastRequested = toastRequested;
	}
	
	public CoocooGiftData CopyData()
	{
		CoocooGiftData newData = new CoocooGiftData(coocooGiftType, remainCount, startDate, toastRequested);
		return newData;
	}
}
