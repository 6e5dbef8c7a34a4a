"""Stand-in for the SelsaFen Python module (the customer-card payment service called by
CashRegister.DradaRix.SelsaFen.Services' PpSession through DradaRix.PythonBinding). pay() saves the receipt on the card and returns
its value (sum of Value - Discount); a receipt already saved (same site, POS and number) is
refused, a receipt without items raises ValueError."""
from decimal import Decimal


def pay(session, request):
    receipt = request["Receipt"]
    items = receipt.get("Items") or []
    if not items:
        raise ValueError("Receipt %s has no items" % receipt.get("ReceiptNr"))
    saved = session.setdefault("selsafen_receipts", set())
    key = (receipt.get("SiteId"), receipt.get("PosId"), receipt.get("ReceiptNr"))
    if key in saved:
        return {"Status": "Failed", "Message": "Paragon %s już zapisany na karcie" % receipt.get("ReceiptNr")}
    saved.add(key)
    value = sum((Decimal(i["Value"]) - Decimal(i["Discount"]) for i in items), Decimal(0))
    return {"Status": "Success", "Message": "Paragon zapisany na kartę", "TransactionValue": value}
