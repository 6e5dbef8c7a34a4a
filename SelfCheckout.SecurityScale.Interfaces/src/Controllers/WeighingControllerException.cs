/*
 * Exception hierarchy for the weighing controller. The subclasses add no members and differ only
 * by type, so catching the base exception catches all of them.
 */
using System;


namespace SelfCheckout.SecurityScale.Interfaces.Controllers
{
	public class WeighingControllerException : Exception
	{
	}


	public class WeighingControllerTransactionNotStartedException : WeighingControllerException
	{
	}


	public class WeighingControllerTransactionAlreadyStartedException : WeighingControllerException
	{
	}


	public class WeighingControllerWrongOperationException : WeighingControllerException
	{
	}
}
