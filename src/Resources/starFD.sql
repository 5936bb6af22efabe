-- Text of starFD.db.bytes, the wardrobe database (GameDatas.dbFile, copied to persistentDataPath/starFD.db).
-- The game does not load this file. Regenerate from the repository root with:
--   rm -f src/Resources/starFD.db.bytes && sqlite3 src/Resources/starFD.db.bytes < src/Resources/starFD.sql
-- One row per bundled item (RALVENIXGameConstants dressCount .. lipsCount). label: "<CODE>_<nnn>", the form
-- Table(string) reads; scoreMap: the item key of LockedItemCoin; category: the theme, Formal, Casual, Events,
-- Sporty, Beach, Party in turn (RALVENIXGameConstants.eventTypes; hair and props: Casual). Items 1-6 of the eight
-- kinds priced in LockedItemCoin, one per theme, are "locked" (bought with coins); every other item is owned.
PRAGMA page_size = 1024;
CREATE TEMP TABLE n(i INTEGER PRIMARY KEY);
WITH RECURSIVE c(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM c WHERE i < 121) INSERT INTO n SELECT i FROM c;
CREATE TEMP VIEW r AS SELECT i, CASE WHEN i <= 6 THEN 'locked' ELSE 'unlocked' END AS lockState,
  CASE (i - 1) % 6 WHEN 0 THEN 'Formal' WHEN 1 THEN 'Casual' WHEN 2 THEN 'Events' WHEN 3 THEN 'Sporty' WHEN 4 THEN 'Beach' ELSE 'Party' END AS category FROM n;

CREATE TABLE dressTable (label TEXT PRIMARY KEY, lockState TEXT, score INTEGER, colorOptions INTEGER, frameNum INTEGER, category TEXT, scoreMap TEXT);
CREATE TABLE topTable (label TEXT PRIMARY KEY, lockState TEXT, score INTEGER, colorOptions INTEGER, frameNum INTEGER, category TEXT, scoreMap TEXT);
CREATE TABLE pantTable (label TEXT PRIMARY KEY, lockState TEXT, score INTEGER, colorOptions INTEGER, frameNum INTEGER, category TEXT, scoreMap TEXT);
CREATE TABLE shoeTable (label TEXT PRIMARY KEY, lockState TEXT, score INTEGER, colorOptions INTEGER, frameNum INTEGER, category TEXT, scoreMap TEXT);
CREATE TABLE bagTable (label TEXT PRIMARY KEY, lockState TEXT, score INTEGER, colorOptions INTEGER, frameNum INTEGER, category TEXT, scoreMap TEXT);
CREATE TABLE hairTable (label TEXT PRIMARY KEY, lockState TEXT, score INTEGER, colorOptions INTEGER, frameNum INTEGER, category TEXT, scoreMap TEXT);
CREATE TABLE accTable (label TEXT PRIMARY KEY, lockState TEXT, score INTEGER, colorOptions INTEGER, frameNum INTEGER, category TEXT, scoreMap TEXT);
CREATE TABLE beachTable (label TEXT PRIMARY KEY, lockState TEXT, score INTEGER, colorOptions INTEGER, frameNum INTEGER, category TEXT, scoreMap TEXT);
CREATE TABLE jewelleryTable (label TEXT PRIMARY KEY, lockState TEXT, score INTEGER, colorOptions INTEGER, frameNum INTEGER, category TEXT, scoreMap TEXT);
CREATE TABLE propTable (label TEXT PRIMARY KEY, lockState TEXT, score INTEGER, colorOptions INTEGER, frameNum INTEGER, category TEXT, scoreMap TEXT);
CREATE TABLE eyesTable (label TEXT PRIMARY KEY, lockState TEXT, score INTEGER, colorOptions INTEGER, frameNum INTEGER, category TEXT, scoreMap TEXT);
CREATE TABLE lipsTable (label TEXT PRIMARY KEY, lockState TEXT, score INTEGER, colorOptions INTEGER, frameNum INTEGER, category TEXT, scoreMap TEXT);

INSERT INTO dressTable SELECT printf('DRES_%03d', i), lockState, 0, 0, i, category, 'dress_' || i FROM r WHERE i <= 48;
INSERT INTO topTable SELECT printf('TOPS_%03d', i), lockState, 0, 0, i, category, 'top_' || i FROM r WHERE i <= 62;
INSERT INTO pantTable SELECT printf('PANT_%03d', i), lockState, 0, 0, i, category, 'bottoms_' || i FROM r WHERE i <= 60;
INSERT INTO shoeTable SELECT printf('SHOE_%03d', i), lockState, 0, 0, i, category, 'shoes_' || i FROM r WHERE i <= 92;
INSERT INTO bagTable SELECT printf('BAGS_%03d', i), lockState, 0, 0, i, category, 'bag_' || i FROM r WHERE i <= 15;
INSERT INTO hairTable SELECT printf('HAIR_%03d', i), 'unlocked', 0, 0, i, 'Casual', 'Hair_' || i FROM r WHERE i <= 36;
INSERT INTO accTable SELECT printf('ACCS_%03d', i), lockState, 0, 0, i, category, 'accessory_' || i FROM r WHERE i <= 92;
INSERT INTO beachTable SELECT printf('BECH_%03d', i), lockState, 0, 0, i, category, 'swim_' || i FROM r WHERE i <= 31;
INSERT INTO jewelleryTable SELECT printf('JWLS_%03d', i), lockState, 0, 0, i, category, 'jewelry_' || i FROM r WHERE i <= 121;
INSERT INTO propTable SELECT printf('PROP_%03d', i), 'unlocked', 0, 0, i, 'Casual', 'prop_' || i FROM r WHERE i <= 10;
INSERT INTO eyesTable SELECT printf('EYES_%03d', i), 'unlocked', 0, 0, i, category, 'eyes_' || i FROM r WHERE i <= 36;
INSERT INTO lipsTable SELECT printf('LIPS_%03d', i), 'unlocked', 0, 0, i, category, 'lips_' || i FROM r WHERE i <= 35;
