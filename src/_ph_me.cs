// Placeholders for types that me writes; delete each line as the real type is written. This file goes away.
