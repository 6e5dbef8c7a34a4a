"""Host side of DradaRix.PythonBinding (Callable.cs): reads one JSON request per line from stdin,
{"module": ..., "function": ..., "args": [...]}, calls entry_point_function(session, *args) and
writes one JSON line back: {"result": ...} or {"error": {"mro", "value", "traceback"}}. The session
is one dict shared by every call of this process."""
import importlib
import json
import sys
import traceback
import uuid
from decimal import Decimal


def _encode(o):
    if isinstance(o, Decimal):
        return float(o)
    if isinstance(o, uuid.UUID):
        return str(o)
    raise TypeError("Object of type %s is not JSON serializable" % type(o).__name__)


def call(request, session):
    entry_point_function = getattr(importlib.import_module(request["module"]), request["function"])
    args = request["args"]
    kwargs = {}
    result = entry_point_function(session, *args, **kwargs)
    return result


def main():
    replies = sys.stdout
    sys.stdout = sys.stderr  # output of the called code must not mix with the replies
    session = {}
    for line in sys.stdin:
        try:
            reply = json.dumps({"result": call(json.loads(line, parse_float=Decimal), session)}, default=_encode)
        except Exception as e:
            reply = json.dumps({"error": {
                "mro": [t.__name__ for t in type(e).__mro__],
                "value": str(e),
                "traceback": [{"FileName": f.filename, "LineNr": f.lineno, "FunctionName": f.name, "CodeLine": f.line}
                              for f in traceback.extract_tb(e.__traceback__)]}})
        replies.write(reply + "\n")
        replies.flush()


main()
