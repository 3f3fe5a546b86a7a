CREATE TABLE IF NOT EXISTS Terminal (TerminalNo PRIMARY KEY, CardCount);
CREATE TABLE IF NOT EXISTS TradeRecord (TerminalNo, TradeType, TradeNo, Amount REAL, TradeTime);
CREATE TABLE IF NOT EXISTS ClearRecord (ClearNo INTEGER PRIMARY KEY, TerminalNo, Amount REAL, Operator,
    ClearTime DEFAULT (datetime('now', 'localtime')));
CREATE TABLE IF NOT EXISTS InspectionRecord (TerminalNo, MainBoxCount, SpareBoxCount, InspectTime DEFAULT (datetime('now', 'localtime')));
