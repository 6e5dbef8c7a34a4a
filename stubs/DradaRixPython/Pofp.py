"""Stand-in for the Pofp Python module (the fiscal module called by CashRegister.DradaRix.Pofp.Services' PofpSession and
FiscalSession through DradaRix.PythonBinding). It opens fiscal sessions for a payment, hands out
the payment's pending transaction (the receipts of the file POFP_RECEIPTS names, by default
PofpReceipts.txt beside this module, with VAT summaries computed from their items) unless its items
exceed the request's limit, and records how each session ended; a session that has ended or that it
never opened raises ValueError."""
import os
import uuid
from decimal import Decimal


def _pending_receipts():
    """The payment's pending receipts, one item a line: receipt id;index;product id;name;pkwiu;fiscal code;
    VAT %;price;quantity;unit;discount ('#' starts a comment line); receipts in the order of their first line."""
    path = os.environ.get("POFP_RECEIPTS") or os.path.join(os.path.dirname(os.path.abspath(__file__)), "PofpReceipts.txt")
    receipts = {}
    with open(path, encoding="utf-8") as f:
        for line in f:
            if line.strip() and not line.startswith("#"):
                fields = line.rstrip("\r\n").split(";")
                receipts.setdefault(fields[0], []).append((fields[1], int(fields[2])) + tuple(fields[3:]))
    return list(receipts.items())


def _items(rows):
    items = []
    for index, pid, name, pkwiu, code, rate, price, qty, unit, discount in rows:
        price, qty = Decimal(price), Decimal(qty)
        items.append({"ProductIndex": index, "ProductId": pid, "Name": name, "Pkwiu": pkwiu,
                      "VatRateFiscalCode": code, "VatRate": Decimal(rate), "Price": price, "Quantity": qty,
                      "MeasureUnit": unit, "Discount": Decimal(discount), "Value": price * qty})
    return items


def _receipt(receipt_id, rows):
    items = _items(rows)
    vat = {}
    for i in items:
        summary = vat.setdefault(i["VatRateFiscalCode"], {"VatRateFiscalCode": i["VatRateFiscalCode"],
                                                           "VatRate": i["VatRate"], "TotalProductValue": Decimal(0)})
        summary["TotalProductValue"] += i["Value"] - i["Discount"]
    return {"ReceiptId": receipt_id, "Items": items, "Vat": vat}


def _session(session, session_id):
    s = session.get("pofp", {}).get(session_id)
    if s is None:
        raise ValueError("Unknown fiscal session %s" % session_id)
    if s["ended"]:
        raise ValueError("Fiscal session %s already %s" % (session_id, s["ended"]))
    return s


def create_fiscal_session(session, request):
    session_id = str(uuid.uuid4())
    session.setdefault("pofp", {})[session_id] = {"payment": request["PaymentUuid"], "ended": None}
    return {"Status": "OK", "Message": "Sesja fiskalna otwarta", "SessionId": session_id}


def read_transaction(session, request):
    s = _session(session, request["SessionId"])
    receipts = [_receipt(rid, rows) for rid, rows in _pending_receipts()]
    if sum(len(r["Items"]) for r in receipts) > request["MaxTotalReceiptItemCount"]:
        return {"Status": "RequestCanceledByOperator", "Message": "Przekroczona dostępna liczba pozycji na paragonie"}
    header = {"Uuid": s["payment"], "State": "Paid", "CardUuid": str(uuid.uuid5(uuid.NAMESPACE_OID, s["payment"]))}
    return {"Status": "OK", "Message": "Transakcja oznaczona poprawnie jako zapłacona",
            "Transaction": {"Header": header, "Receipts": receipts}}


def acknowledge_fiscal_transaction_end(session, request):
    s = _session(session, request["SessionId"])
    s["ended"] = {None: "rolled back", True: "committed", False: "cancelled"}[request["Committed"]]
    print("Pofp: fiscal session %s %s" % (request["SessionId"], s["ended"]))
    return {}
