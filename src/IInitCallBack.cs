using System;

/// <summary>
/// A singleton that the splash screen initializes at boot; it calls back when done.
/// </summary>
public interface IInitCallBack
{
	void Init(Action callBack);
}
