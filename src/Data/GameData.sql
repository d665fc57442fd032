-- GameData.sql: the game's SQLite database (GameConstan.dataName), as text.
-- Build it with:  sqlite3 GameData.db < src/Data/GameData.sql   (or Python sqlite3 executescript).
-- The scripts in src only ever SELECT from it. Column positions and storage types are fixed by the reader
-- calls in src (GetInt32 = INTEGER, GetFloat = REAL, GetString = TEXT, no NULLs). Key columns are INTEGER so
-- that keys compared with quoted strings or string parameters match through column affinity.
-- Columns called UnusedN are at a position that no reader reads. Rows follow rules (see each section).
-- No statement here puts a semicolon inside a comment or a string, so a naive splitter works too.

BEGIN TRANSACTION;

-- ===================================================================================================
-- Helpers (TEMP tables, dropped at the end, never stored in the database file)
-- Restaurants in level order (LoadData.cs:580-600): R = 1..9, Name = suffix of the GamePlay, Menu, Upgrade
-- and EndlessReward tables. The Decorate tables use Cake for CakeShop (ClickDecorate*.cs).
-- ===================================================================================================
CREATE TEMP TABLE Restaurant (R INTEGER, Name TEXT, FirstLevel INTEGER, LastLevel INTEGER);
INSERT INTO Restaurant VALUES
 (1,'Burger',1,15), (2,'CakeShop',16,40), (3,'Mexican',41,70), (4,'Donut',71,100), (5,'Subway',101,130),
 (6,'Sushi',131,160), (7,'Pizza',161,190), (8,'Seafood',191,220), (9,'IceCream',221,250);

CREATE TEMP TABLE Seq (N INTEGER);
INSERT INTO Seq WITH RECURSIVE s(N) AS (SELECT 0 UNION ALL SELECT N+1 FROM s WHERE N < 250) SELECT N FROM s;

-- One row per level (1..250) and class (1..3). I = the level's number inside its restaurant (1..30).
-- F1..F3 = FoodID1..3: which stations and toppings the kitchen has at that level. They grow with I:
--  Burger   F1 1..4 = toppings unlocked (FoodManage):
--           cheese (I1, the level 1 tutorial serves a cheese burger, TutorialController.cs:141), lettuce (I3),
--           bacon (I5, TutorialBaconCheese), tomato (I9, TutorialTomato). F2 = hotdog station (GameManage.cs:331),
--           never opened (no hotdog price in PriceController), F3 unused.
--  CakeShop F1 0..5 = strawberry(I3) pink(I6) chocolate flake(I10) white(I14) blueberry(I18) (FoodManager8.cs:98)
--           F2 = canolli (I8)
--  Mexican  F1 1..2 = rice burrito (I12), F2 0..4 = taco, +salad, +tomato, +cheese (I4,I8,I16,I20),
--           F3 = guacamole (I24)                                              (FoodManage1.cs:46-115)
--  Donut    F1 0..4 = chocolate icing, sugar, jelly, swirl (I3,I7,I11,I15), F2 = chocolate donut (I19),
--           F3 = donut hole (I23)                                             (FoodManage2.cs:90-125)
--  Subway   F1 1..4 = bread, +meat/salad, +cheese, +tomato (I4,I9,I14), F2 = donut (I19), F3 = soup (I24)
--  Sushi    F1 1..5 = tuna, +wasabi, +salmon, +avocado, +seaweed (I4,I8,I12,I16),
--           F2 0..2 = soup (I20), onion soup (I25)                            (FoodManage4.cs:29-95)
--  Pizza    F1 1..4 = sauce/mozzarella, +peppers, +mushrooms, +pepperoni (I5,I10,I15), F2 = chicken (I20)
--  Seafood  F1 0..2 = fish sauce(mazine) (I4), lemon (I8), F2 0..3 = lobster/shrimp, +lettuce, +salads
--           (I12,I16,I20), F3 = soup (I24)                                    (FoodManager5.cs:60-90)
--  IceCream F1 0..2 = sauce (I3), cherry (I7), F2 0..3 = cookie, +chocolate, +sprinkles (I11,I15,I19)
-- Hard = every level with I mod 10 = 6 (hardLevel = 1).
CREATE TEMP TABLE Lv AS
SELECT r.R, s.N AS Level, c.N AS Class, s.N - r.FirstLevel + 1 AS I
FROM Seq s JOIN Restaurant r ON s.N BETWEEN r.FirstLevel AND r.LastLevel
JOIN Seq c ON c.N BETWEEN 1 AND 3;

CREATE TEMP TABLE Lvl AS
SELECT R, Level, Class, I,
 CASE R
  WHEN 1 THEN (I>=1)+(I>=3)+(I>=5)+(I>=9)
  WHEN 2 THEN (I>=3)+(I>=6)+(I>=10)+(I>=14)+(I>=18)
  WHEN 3 THEN 1+(I>=12)
  WHEN 4 THEN (I>=3)+(I>=7)+(I>=11)+(I>=15)
  WHEN 5 THEN 1+(I>=4)+(I>=9)+(I>=14)
  WHEN 6 THEN 1+(I>=4)+(I>=8)+(I>=12)+(I>=16)
  WHEN 7 THEN 1+(I>=5)+(I>=10)+(I>=15)
  WHEN 8 THEN (I>=4)+(I>=8)
  ELSE (I>=3)+(I>=7) END AS F1,
 CASE R
  WHEN 1 THEN 0
  WHEN 2 THEN (I>=8)
  WHEN 3 THEN (I>=4)+(I>=8)+(I>=16)+(I>=20)
  WHEN 4 THEN (I>=19)
  WHEN 5 THEN (I>=19)
  WHEN 6 THEN (I>=20)+(I>=25)
  WHEN 7 THEN (I>=20)
  WHEN 8 THEN (I>=12)+(I>=16)+(I>=20)
  ELSE (I>=11)+(I>=15)+(I>=19) END AS F2,
 CASE WHEN R IN (3,4,5,8) THEN (I >= CASE R WHEN 4 THEN 23 ELSE 24 END) ELSE 0 END AS F3,
 (I % 10 = 6) AS Hard,
 -- level rule (GameManage.cs:915-994): 1 = serve all customers and earn Star1 coins, 2 = timer and coins,
 -- 3 = like 1 but no angry customer (hard levels), 9 = serve Star1 customers, 10 = timer and Star1 customers.
 -- Tutorial levels: Burger 1-3 are plain coin levels, 4 is rush hour (TutorialRushHour), 7 a timer (TutorialTimer).
 CASE WHEN I % 10 = 6 THEN 3
      WHEN I <= 3 THEN 1
      WHEN I % 4 = 0 THEN CASE WHEN (I/4) % 2 = 1 THEN 9 ELSE 10 END
      WHEN I % 4 = 3 THEN 2
      ELSE 1 END AS IsFinish
FROM Lv;

-- ===================================================================================================
-- 1. GamePlay<R>: LoadData.LoadInfoGameplay (LoadData.cs:603-622)
--  "select * from <t> where LEVEL ='<lvl>'and Class ='<Num_Class>'"
--  TimeLevel (s) only on timer levels (rule 2, 10): 60 + 3*I, else 0.
--  CusNum = 5 + I/2 + 2*(Class-1).
--  Star1: coin levels (1,2,3): coins = customers * (10 + 2*Class), customers = CusNum or TimeLevel/8,
--         rush hour 9: CusNum - 3 + Class served, rush hour 10: TimeLevel/10 + Class served.
--  Customer spawn delay 2.0..5.0 s, patience TimeCus = 30 - 2*(Class-1) s, PercentTimeBar 100.
--  Star2 (col 10) is not read by src (GameSetting.STAR2 is never assigned), kept 0.
-- ===================================================================================================
CREATE TEMP TABLE Gp AS
SELECT R, Level, Class, IsFinish, Hard AS HardLevel,
 CASE WHEN IsFinish IN (2,10) THEN 60 + 3*I ELSE 0 END AS TimeLevel,
 5 + I/2 + 2*(Class-1) AS CusNum,
 F1, F2, F3
FROM Lvl;

CREATE TEMP TABLE GamePlay AS
SELECT Level AS LEVEL, Class, IsFinish, HardLevel, TimeLevel, CusNum,
 CASE IsFinish
  WHEN 9 THEN CusNum - 3 + Class
  WHEN 10 THEN TimeLevel/10 + Class
  WHEN 2 THEN (TimeLevel/8) * (10 + 2*Class)
  ELSE CusNum * (10 + 2*Class) END AS Star1,
 2.0 AS TimeCusMin, 5.0 AS TimeCusMax, 30.0 - 2*(Class-1) AS TimeCus, 0 AS Star2,
 F1 AS FoodID1, F2 AS FoodID2, F3 AS FoodID3, 100 AS PercentTimeBar
FROM Gp ORDER BY Level, Class;

CREATE TABLE GamePlayBurger (LEVEL INTEGER, Class INTEGER, IsFinish INTEGER, HardLevel INTEGER, TimeLevel INTEGER, CusNum INTEGER, Star1 INTEGER, TimeCusMin REAL, TimeCusMax REAL, TimeCus REAL, Star2 INTEGER, FoodID1 INTEGER, FoodID2 INTEGER, FoodID3 INTEGER, PercentTimeBar INTEGER, PRIMARY KEY (LEVEL, Class));
CREATE TABLE GamePlayCakeShop (LEVEL INTEGER, Class INTEGER, IsFinish INTEGER, HardLevel INTEGER, TimeLevel INTEGER, CusNum INTEGER, Star1 INTEGER, TimeCusMin REAL, TimeCusMax REAL, TimeCus REAL, Star2 INTEGER, FoodID1 INTEGER, FoodID2 INTEGER, FoodID3 INTEGER, PercentTimeBar INTEGER, PRIMARY KEY (LEVEL, Class));
CREATE TABLE GamePlayMexican (LEVEL INTEGER, Class INTEGER, IsFinish INTEGER, HardLevel INTEGER, TimeLevel INTEGER, CusNum INTEGER, Star1 INTEGER, TimeCusMin REAL, TimeCusMax REAL, TimeCus REAL, Star2 INTEGER, FoodID1 INTEGER, FoodID2 INTEGER, FoodID3 INTEGER, PercentTimeBar INTEGER, PRIMARY KEY (LEVEL, Class));
CREATE TABLE GamePlayDonut (LEVEL INTEGER, Class INTEGER, IsFinish INTEGER, HardLevel INTEGER, TimeLevel INTEGER, CusNum INTEGER, Star1 INTEGER, TimeCusMin REAL, TimeCusMax REAL, TimeCus REAL, Star2 INTEGER, FoodID1 INTEGER, FoodID2 INTEGER, FoodID3 INTEGER, PercentTimeBar INTEGER, PRIMARY KEY (LEVEL, Class));
CREATE TABLE GamePlaySubway (LEVEL INTEGER, Class INTEGER, IsFinish INTEGER, HardLevel INTEGER, TimeLevel INTEGER, CusNum INTEGER, Star1 INTEGER, TimeCusMin REAL, TimeCusMax REAL, TimeCus REAL, Star2 INTEGER, FoodID1 INTEGER, FoodID2 INTEGER, FoodID3 INTEGER, PercentTimeBar INTEGER, PRIMARY KEY (LEVEL, Class));
CREATE TABLE GamePlaySushi (LEVEL INTEGER, Class INTEGER, IsFinish INTEGER, HardLevel INTEGER, TimeLevel INTEGER, CusNum INTEGER, Star1 INTEGER, TimeCusMin REAL, TimeCusMax REAL, TimeCus REAL, Star2 INTEGER, FoodID1 INTEGER, FoodID2 INTEGER, FoodID3 INTEGER, PercentTimeBar INTEGER, PRIMARY KEY (LEVEL, Class));
CREATE TABLE GamePlayPizza (LEVEL INTEGER, Class INTEGER, IsFinish INTEGER, HardLevel INTEGER, TimeLevel INTEGER, CusNum INTEGER, Star1 INTEGER, TimeCusMin REAL, TimeCusMax REAL, TimeCus REAL, Star2 INTEGER, FoodID1 INTEGER, FoodID2 INTEGER, FoodID3 INTEGER, PercentTimeBar INTEGER, PRIMARY KEY (LEVEL, Class));
CREATE TABLE GamePlaySeafood (LEVEL INTEGER, Class INTEGER, IsFinish INTEGER, HardLevel INTEGER, TimeLevel INTEGER, CusNum INTEGER, Star1 INTEGER, TimeCusMin REAL, TimeCusMax REAL, TimeCus REAL, Star2 INTEGER, FoodID1 INTEGER, FoodID2 INTEGER, FoodID3 INTEGER, PercentTimeBar INTEGER, PRIMARY KEY (LEVEL, Class));
CREATE TABLE GamePlayIceCream (LEVEL INTEGER, Class INTEGER, IsFinish INTEGER, HardLevel INTEGER, TimeLevel INTEGER, CusNum INTEGER, Star1 INTEGER, TimeCusMin REAL, TimeCusMax REAL, TimeCus REAL, Star2 INTEGER, FoodID1 INTEGER, FoodID2 INTEGER, FoodID3 INTEGER, PercentTimeBar INTEGER, PRIMARY KEY (LEVEL, Class));
INSERT INTO GamePlayBurger SELECT * FROM GamePlay WHERE LEVEL BETWEEN 1 AND 15;
INSERT INTO GamePlayCakeShop SELECT * FROM GamePlay WHERE LEVEL BETWEEN 16 AND 40;
INSERT INTO GamePlayMexican SELECT * FROM GamePlay WHERE LEVEL BETWEEN 41 AND 70;
INSERT INTO GamePlayDonut SELECT * FROM GamePlay WHERE LEVEL BETWEEN 71 AND 100;
INSERT INTO GamePlaySubway SELECT * FROM GamePlay WHERE LEVEL BETWEEN 101 AND 130;
INSERT INTO GamePlaySushi SELECT * FROM GamePlay WHERE LEVEL BETWEEN 131 AND 160;
INSERT INTO GamePlayPizza SELECT * FROM GamePlay WHERE LEVEL BETWEEN 161 AND 190;
INSERT INTO GamePlaySeafood SELECT * FROM GamePlay WHERE LEVEL BETWEEN 191 AND 220;
INSERT INTO GamePlayIceCream SELECT * FROM GamePlay WHERE LEVEL BETWEEN 221 AND 250;

-- ===================================================================================================
-- 2. Menu<R>: LoadData.ReadMenu/ReadOrderFood and LoadFood1..9 (LoadData.cs:750-985)
--  "select * from <t> where Level='<lvl>' and Class=<Num_Class>", same keys as GamePlay<R>.
--  Order columns: the k-th order column stands for food id k, the idFood that the restaurant's serve code
--  and PriceController.PriceOder (PriceController.cs) give to that dish. Its value is how many times id k
--  goes into IndexFood*.listOrderFood: 2 for a dish the kitchen can make at that level (per FoodID1..3),
--  1 for a drink or side that it can make, 0 otherwise. Order columns past the last food id are 0.
--  Max columns (read into IndexFood*.max*): one group total (3 when any dish of the group can be made)
--  followed by one column per food id of the group (same value as its order column), then drinks/sides
--  (1 = available, 0 = not). Food ids that have no order column of their own (Burger coke = 8, Sushi rolls
--  13..16, soups 33/34 and tea 35) are only announced by their max column.
-- ===================================================================================================
CREATE TABLE MenuBurger (Level INTEGER, Class INTEGER, Unused2 INTEGER,
 MaxBurger INTEGER, MaxBurger1 INTEGER, MaxBurger2 INTEGER, MaxBurger3 INTEGER, MaxBurger4 INTEGER, MaxBurger5 INTEGER,
 MaxCoca INTEGER, Unused10 INTEGER,
 OrderBurger INTEGER, OrderCheeseBurger INTEGER, OrderLettuceBurger INTEGER, OrderBaconCheeseBurger INTEGER,
 OrderLettuceTomatoBurger INTEGER, OrderHotdog1 INTEGER, OrderHotdog2 INTEGER,
 PRIMARY KEY (Level, Class));
INSERT INTO MenuBurger SELECT Level, Class, 0,
 3, 2, 2*(F1>=1), 2*(F1>=2), 2*(F1>=3), 2*(F1>=4),
 1, 0,
 2, 2*(F1>=1), 2*(F1>=2), 2*(F1>=3), 2*(F1>=4), 2*(F2>=1), 2*(F2>=1)
FROM Lvl WHERE R = 1 ORDER BY Level, Class;

CREATE TABLE MenuCakeShop (Level INTEGER, Class INTEGER, Unused2 INTEGER,
 MaxCake INTEGER, MaxCake1 INTEGER, MaxCake2 INTEGER, MaxCake3 INTEGER, MaxCake4 INTEGER, MaxCake5 INTEGER, MaxCake6 INTEGER,
 MaxCake7 INTEGER, MaxCake8 INTEGER, MaxCake9 INTEGER, MaxCake10 INTEGER, MaxCake11 INTEGER, MaxCake12 INTEGER,
 MaxCanolli INTEGER, MaxCream INTEGER, Unused18 INTEGER,
 OrderStrawberryPink INTEGER, OrderFlakePink INTEGER, OrderStrawberryChocolate INTEGER, OrderFlakeChocolate INTEGER,
 OrderStrawberryWhite INTEGER, OrderFlakeWhite INTEGER, OrderPinkBlueberry INTEGER, OrderChocolateBlueberry INTEGER,
 OrderWhiteBlueberry INTEGER, OrderPink INTEGER, OrderChocolate INTEGER, OrderWhite INTEGER,
 OrderCanolli INTEGER, OrderCream INTEGER, Order15 INTEGER, Order16 INTEGER,
 PRIMARY KEY (Level, Class));
INSERT INTO MenuCakeShop SELECT Level, Class, 0,
 3, 2*(F1>=2), 2*(F1>=3), 2*(F1>=1), 2*(F1>=3), 2*(F1>=4), 2*(F1>=4),
 2*(F1>=5), 2*(F1>=5), 2*(F1>=5), 2*(F1>=2), 2, 2*(F1>=4),
 (F2>=1), 1, 0,
 2*(F1>=2), 2*(F1>=3), 2*(F1>=1), 2*(F1>=3), 2*(F1>=4), 2*(F1>=4), 2*(F1>=5), 2*(F1>=5),
 2*(F1>=5), 2*(F1>=2), 2, 2*(F1>=4),
 (F2>=1), 1, 0, 0
FROM Lvl WHERE R = 2 ORDER BY Level, Class;

CREATE TABLE MenuMexican (Level INTEGER, Class INTEGER, Unused2 INTEGER,
 MaxBurrito INTEGER, MaxBurrito1 INTEGER, MaxBurrito2 INTEGER, Unused6 INTEGER,
 MaxTaco INTEGER, MaxTaco1 INTEGER, MaxTaco2 INTEGER, MaxTaco3 INTEGER, MaxTaco4 INTEGER, MaxTaco5 INTEGER, MaxTaco6 INTEGER, MaxTaco7 INTEGER,
 MaxGuacamol INTEGER, MaxCoca INTEGER, Unused17 INTEGER,
 OrderBurrito INTEGER, OrderRiceBurrito INTEGER, OrderTaco INTEGER, OrderSaladTaco INTEGER, OrderTomatoTaco INTEGER,
 OrderCheeseSaladTaco INTEGER, OrderCheeseTomatoTaco INTEGER, OrderTomatoSaladTaco INTEGER, OrderFullTaco INTEGER,
 Order10 INTEGER, Order11 INTEGER, OrderSoda INTEGER, OrderGuacamole INTEGER,
 Order14 INTEGER, Order15 INTEGER, Order16 INTEGER, Order17 INTEGER, Order18 INTEGER, Order19 INTEGER,
 PRIMARY KEY (Level, Class));
INSERT INTO MenuMexican SELECT Level, Class, 0,
 3, 2, 2*(F1>=2), 0,
 3*(F2>=1), 2*(F2>=1), 2*(F2>=2), 2*(F2>=3), 2*(F2>=4), 2*(F2>=4), 2*(F2>=3), 2*(F2>=4),
 (F3>=1), 1, 0,
 2, 2*(F1>=2), 2*(F2>=1), 2*(F2>=2), 2*(F2>=3),
 2*(F2>=4), 2*(F2>=4), 2*(F2>=3), 2*(F2>=4),
 0, 0, 1, (F3>=1),
 0, 0, 0, 0, 0, 0
FROM Lvl WHERE R = 3 ORDER BY Level, Class;

CREATE TABLE MenuDonut (Level INTEGER, Class INTEGER, Unused2 INTEGER,
 MaxVanilla INTEGER, MaxVanilla1 INTEGER, MaxVanilla2 INTEGER, MaxVanilla3 INTEGER, MaxVanilla4 INTEGER, MaxVanilla5 INTEGER,
 MaxChocolate INTEGER, MaxChocolate1 INTEGER, MaxChocolate2 INTEGER, MaxChocolate3 INTEGER, MaxChocolate4 INTEGER, MaxChocolate5 INTEGER,
 MaxHole INTEGER, MaxCoffe INTEGER, Unused17 INTEGER,
 OrderVanilla INTEGER, OrderVanillaIcing INTEGER, OrderVanillaIcingSwirl INTEGER, OrderVanillaSugar INTEGER, OrderVanillaSugarJelly INTEGER,
 OrderChocolate INTEGER, OrderChocolateIcing INTEGER, OrderChocolateIcingSwirl INTEGER, OrderChocolateSugar INTEGER, OrderChocolateSugarJelly INTEGER,
 OrderHole INTEGER, OrderCoffe INTEGER,
 Order13 INTEGER, Order14 INTEGER, Order15 INTEGER, Order16 INTEGER, Order17 INTEGER, Order18 INTEGER, Order19 INTEGER,
 PRIMARY KEY (Level, Class));
INSERT INTO MenuDonut SELECT Level, Class, 0,
 3, 2, 2*(F1>=1), 2*(F1>=4), 2*(F1>=2), 2*(F1>=3),
 3*(F2>=1), 2*(F2>=1), 2*(F2>=1 AND F1>=1), 2*(F2>=1 AND F1>=4), 2*(F2>=1 AND F1>=2), 2*(F2>=1 AND F1>=3),
 (F3>=1), 1, 0,
 2, 2*(F1>=1), 2*(F1>=4), 2*(F1>=2), 2*(F1>=3),
 2*(F2>=1), 2*(F2>=1 AND F1>=1), 2*(F2>=1 AND F1>=4), 2*(F2>=1 AND F1>=2), 2*(F2>=1 AND F1>=3),
 (F3>=1), 1,
 0, 0, 0, 0, 0, 0, 0
FROM Lvl WHERE R = 4 ORDER BY Level, Class;

CREATE TABLE MenuSubway (Level INTEGER, Class INTEGER, Unused2 INTEGER,
 MaxSubway INTEGER, MaxSubway1 INTEGER, MaxSubway2 INTEGER, MaxSubway3 INTEGER, MaxSubway4 INTEGER, MaxSubway5 INTEGER, MaxSubway6 INTEGER, MaxSubway7 INTEGER,
 MaxCoca INTEGER, MaxDonut INTEGER, MaxSoup INTEGER, Unused14 INTEGER,
 OrderSandwich INTEGER, OrderSaladSandwich INTEGER, OrderCheeseSandwich INTEGER, OrderCheeseSaladSandwich INTEGER,
 OrderCheeseTomatoSandwich INTEGER, OrderTomatoSaladSandwich INTEGER, OrderFullSandwich INTEGER,
 OrderDonut INTEGER, OrderSoda INTEGER, OrderSoup INTEGER,
 Order11 INTEGER, Order12 INTEGER, Order13 INTEGER, Order14 INTEGER, Order15 INTEGER, Order16 INTEGER,
 Order17 INTEGER, Order18 INTEGER, Order19 INTEGER, Order20 INTEGER, Order21 INTEGER,
 PRIMARY KEY (Level, Class));
INSERT INTO MenuSubway SELECT Level, Class, 0,
 3, 2, 2*(F1>=2), 2*(F1>=3), 2*(F1>=3), 2*(F1>=4), 2*(F1>=4), 2*(F1>=4),
 1, (F2>=1), (F3>=1), 0,
 2, 2*(F1>=2), 2*(F1>=3), 2*(F1>=3),
 2*(F1>=4), 2*(F1>=4), 2*(F1>=4),
 (F2>=1), 1, (F3>=1),
 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0
FROM Lvl WHERE R = 5 ORDER BY Level, Class;

-- Sushi food ids 1..16 (PriceController.cs, case 3): 1 tuna, 2 seaweed+tuna, 3 salmon, 4 seaweed+salmon,
-- 5 avocado, 6 seaweed+avocado, 7 tuna+avocado, 8 seaweed+tuna+avocado, 9..16 = 1..8 with wasabi
-- (11 salmon+wasabi). Tuna from FoodID1 1, wasabi 2, salmon 3, avocado 4, seaweed 5.
CREATE TABLE MenuSushi (Level INTEGER, Class INTEGER, Unused2 INTEGER,
 MaxSushi INTEGER, MaxSushi1 INTEGER, MaxSushi2 INTEGER, MaxSushi3 INTEGER, MaxSushi4 INTEGER, MaxSushi5 INTEGER, MaxSushi6 INTEGER,
 MaxSushi7 INTEGER, MaxSushi8 INTEGER, MaxSushi9 INTEGER, MaxSushi10 INTEGER, MaxSushi11 INTEGER, MaxSushi12 INTEGER,
 MaxSushi13 INTEGER, MaxSushi14 INTEGER, MaxSushi15 INTEGER, MaxSushi16 INTEGER, Unused20 INTEGER,
 MaxSoup INTEGER, MaxSoup1 INTEGER, MaxSoup2 INTEGER, MaxTea INTEGER,
 OrderTuna INTEGER, OrderSeaweedTuna INTEGER, OrderSalmon INTEGER, OrderSeaweedSalmon INTEGER, OrderAvocado INTEGER,
 OrderSeaweedAvocado INTEGER, OrderTunaAvocado INTEGER, OrderSeaweedTunaAvocado INTEGER, OrderTunaWasabi INTEGER,
 OrderSeaweedTunaWasabi INTEGER, OrderSalmonWasabi INTEGER, OrderSeaweedSalmonWasabi INTEGER,
 PRIMARY KEY (Level, Class));
INSERT INTO MenuSushi SELECT Level, Class, 0,
 3, 2, 2*(F1>=5), 2*(F1>=3), 2*(F1>=5), 2*(F1>=4), 2*(F1>=5),
 2*(F1>=4), 2*(F1>=5), 2*(F1>=2), 2*(F1>=5), 2*(F1>=3), 2*(F1>=5),
 2*(F1>=4), 2*(F1>=5), 2*(F1>=4), 2*(F1>=5), 0,
 (F2>=1), (F2>=1), (F2>=2), 1,
 2, 2*(F1>=5), 2*(F1>=3), 2*(F1>=5), 2*(F1>=4),
 2*(F1>=5), 2*(F1>=4), 2*(F1>=5), 2*(F1>=2),
 2*(F1>=5), 2*(F1>=3), 2*(F1>=5)
FROM Lvl WHERE R = 6 ORDER BY Level, Class;

-- Pizza food ids (PriceController.cs, case 7): 1 sauce, 2 mozzarella, 3 both, 4 sauce+peppers,
-- 5 mozzarella+peppers, 6 sauce+mushrooms, 7 +mozzarella, 8 +peppers, 9..12 pepperoni pizzas, 13 soda, 14 chicken.
CREATE TABLE MenuPizza (Level INTEGER, Class INTEGER, Unused2 INTEGER,
 MaxPizza INTEGER, MaxPizza1 INTEGER, MaxPizza2 INTEGER, MaxPizza3 INTEGER, MaxPizza4 INTEGER, MaxPizza5 INTEGER, MaxPizza6 INTEGER,
 MaxPizza7 INTEGER, MaxPizza8 INTEGER, MaxPizza9 INTEGER, MaxPizza10 INTEGER, MaxPizza11 INTEGER, MaxPizza12 INTEGER,
 MaxCoca INTEGER, MaxChicken INTEGER, Unused18 INTEGER,
 OrderSauce INTEGER, OrderMozzarella INTEGER, OrderMargherita INTEGER, OrderSaucePeppers INTEGER, OrderMozzarellaPeppers INTEGER,
 OrderSauceMushrooms INTEGER, OrderMushroomsMozzarella INTEGER, OrderVeggie INTEGER, OrderPepperoni INTEGER,
 OrderPepperoniPeppers INTEGER, OrderPepperoniMushrooms INTEGER, OrderSupreme INTEGER, OrderSoda INTEGER, OrderChicken INTEGER,
 Order15 INTEGER,
 PRIMARY KEY (Level, Class));
INSERT INTO MenuPizza SELECT Level, Class, 0,
 3, 2, 2, 2, 2*(F1>=2), 2*(F1>=2), 2*(F1>=3),
 2*(F1>=3), 2*(F1>=3), 2*(F1>=4), 2*(F1>=4), 2*(F1>=4), 2*(F1>=4),
 1, (F2>=1), 0,
 2, 2, 2, 2*(F1>=2), 2*(F1>=2),
 2*(F1>=3), 2*(F1>=3), 2*(F1>=3), 2*(F1>=4),
 2*(F1>=4), 2*(F1>=4), 2*(F1>=4), 1, (F2>=1),
 0
FROM Lvl WHERE R = 7 ORDER BY Level, Class;

-- Seafood food ids (PriceController.cs, case 8): 1 fish, 2 +mazine, 3 +lemon, 4 +lemon+mazine, 5 shrimp,
-- 6 +salads, 7 +lettuce, 8 +lettuce+salads, 9 coke, 10 soup.
CREATE TABLE MenuSeafood (Level INTEGER, Class INTEGER, Unused2 INTEGER,
 MaxFish INTEGER, MaxFish1 INTEGER, MaxFish2 INTEGER, MaxFish3 INTEGER, MaxFish4 INTEGER, Unused8 INTEGER,
 MaxShrimp INTEGER, MaxShrimp1 INTEGER, MaxShrimp2 INTEGER, MaxShrimp3 INTEGER, MaxShrimp4 INTEGER,
 MaxCoca INTEGER, MaxSoup INTEGER, Unused16 INTEGER,
 OrderFish INTEGER, OrderFishMazine INTEGER, OrderFishLemon INTEGER, OrderFishLemonMazine INTEGER,
 OrderShrimp INTEGER, OrderShrimpSalads INTEGER, OrderShrimpLettuce INTEGER, OrderShrimpLettuceSalads INTEGER,
 OrderCoke INTEGER, OrderSoup INTEGER,
 Order11 INTEGER, Order12 INTEGER, Order13 INTEGER, Order14 INTEGER, Order15 INTEGER, Order16 INTEGER, Order17 INTEGER, Order18 INTEGER,
 PRIMARY KEY (Level, Class));
INSERT INTO MenuSeafood SELECT Level, Class, 0,
 3, 2, 2*(F1>=1), 2*(F1>=2), 2*(F1>=2), 0,
 3*(F2>=1), 2*(F2>=1), 2*(F2>=3), 2*(F2>=2), 2*(F2>=3),
 1, (F3>=1), 0,
 2, 2*(F1>=1), 2*(F1>=2), 2*(F1>=2),
 2*(F2>=1), 2*(F2>=3), 2*(F2>=2), 2*(F2>=3),
 1, (F3>=1),
 0, 0, 0, 0, 0, 0, 0, 0
FROM Lvl WHERE R = 8 ORDER BY Level, Class;

-- IceCream food ids (PriceController.cs, case 9): 1 waffle, 2 +sauce, 3 +sauce+cherry, 4 cookie,
-- 5 +chocolate, 6 +sprinkles, 7 beer.
CREATE TABLE MenuIceCream (Level INTEGER, Class INTEGER, Unused2 INTEGER,
 MaxWaffle INTEGER, MaxWaffle1 INTEGER, MaxWaffle2 INTEGER, MaxWaffle3 INTEGER, Unused7 INTEGER,
 MaxCookie INTEGER, MaxCookie1 INTEGER, MaxCookie2 INTEGER, MaxCookie3 INTEGER,
 MaxBeer INTEGER, Unused13 INTEGER,
 OrderWaffle INTEGER, OrderWaffleSauce INTEGER, OrderWaffleSauceCherry INTEGER,
 OrderCookie INTEGER, OrderCookieChocolate INTEGER, OrderCookieSprinkles INTEGER, OrderBeer INTEGER,
 Order8 INTEGER, Order9 INTEGER, Order10 INTEGER, Order11 INTEGER, Order12 INTEGER, Order13 INTEGER, Order14 INTEGER, Order15 INTEGER, Order16 INTEGER,
 PRIMARY KEY (Level, Class));
INSERT INTO MenuIceCream SELECT Level, Class, 0,
 3, 2, 2*(F1>=1), 2*(F1>=2), 0,
 3*(F2>=1), 2*(F2>=1), 2*(F2>=2), 2*(F2>=3),
 1, 0,
 2, 2*(F1>=1), 2*(F1>=2),
 2*(F2>=1), 2*(F2>=2), 2*(F2>=3), 1,
 0, 0, 0, 0, 0, 0, 0, 0, 0
FROM Lvl WHERE R = 9 ORDER BY Level, Class;

-- ===================================================================================================
-- 3. Upgrade<R>: "select * from Upgrade<R> where IdProduct=@id and Rank=@rank" (DragProductUpgrade*.cs,
--  DragButton9.cs:103, LoadData.cs:1384). IdProduct is set per upgrade card in the scene, so the ids are
--  this table's own: the restaurant's Product_Type* members in order, except IceCream whose ids are fixed
--  by DragButton9.cs:134-176 (2 waffle, 3 sauce, 4 cherry, 5 cream waffle, 9 cookie, 10 cream cookie,
--  11 chocolate, 12 sprinkles, 14 beer), and Burger 1 / 2 whose rank 1 value is TimeBurger / TimeHotdog
--  (DragSelectLevel.cs:309-317). Ranks 0..4 for every product (cards read the current level, the next one,
--  and pans the count minus one, so 0..4 covers every read). Kind T = pan or machine: Value = cook time in s
--  (becomes TimeMeat, TimeSoda, ... through SetInfoProduct*.setNew), 6 - Rank. Kind D = dish: Value = Rank
--  (the dish count). Kind I = ingredient: Value = its coin price (DragButton9 LoadPrice), 0 at rank 0, else
--  3 + 2*Rank. PriceCoin = Rank * 300 * R (T, D) or Rank * 100 * R (I). PriceGem = 10 at rank 3, the
--  last rank a tile sells (DragProductUpgrade*.Start), else 0; 0 for IceCream, whose tiles show no gem price.
--  LevelUnlock = first level of the restaurant + 3*(Rank-1). Recoment = 1 for product 1 rank 2 only.
-- ===================================================================================================
CREATE TEMP TABLE Product (R INTEGER, IdProduct INTEGER, Kind TEXT, Name TEXT);
INSERT INTO Product VALUES
 (1,1,'T','Burger Pan'),(1,2,'D','Burger Dish'),(1,3,'I','Bun'),(1,4,'I','Meat'),(1,5,'I','Tomato'),
 (1,6,'I','Bacon'),(1,7,'T','Soda Machine'),(1,8,'I','Soda'),(1,9,'I','Cheese'),(1,10,'I','Lettuce'),
 (2,1,'T','Cake Pan'),(2,2,'T','Canolli Pan'),(2,3,'D','Cake Dish'),(2,4,'D','Canolli Dish'),(2,5,'I','Vanilla Cake'),
 (2,6,'I','Strawberry'),(2,7,'I','Chocolate Flake'),(2,8,'I','White Icing'),(2,9,'I','Blueberry'),(2,10,'I','Pink Icing'),
 (2,11,'I','Cream'),(2,12,'I','Canolli'),(2,13,'I','Chocolate Icing'),(2,14,'T','Cream Machine'),
 (3,1,'T','Burrito Pan'),(3,2,'T','Taco Pan'),(3,3,'D','Burrito Dish'),(3,4,'D','Taco Dish'),(3,5,'I','Burrito'),
 (3,6,'I','Taco'),(3,7,'I','Burrito Meat'),(3,8,'I','Taco Meat'),(3,9,'I','Salad'),(3,10,'I','Cheese'),
 (3,11,'I','Soda'),(3,12,'I','Rice'),(3,13,'I','Tomato'),(3,14,'I','Guacamole'),(3,15,'T','Soda Machine'),
 (3,16,'T','Guacamole Machine'),
 (4,1,'T','Donut Pan'),(4,2,'D','Donut Dish'),(4,3,'I','Vanilla Donut'),(4,4,'I','Chocolate Donut'),(4,5,'I','Chocolate Icing'),
 (4,6,'I','Sugar'),(4,7,'I','Jelly'),(4,8,'I','Swirl'),(4,9,'I','Donut Holes'),(4,10,'T','Hole Machine'),
 (4,11,'I','Coffee'),(4,12,'T','Coffee Machine'),
 (5,1,'T','Sandwich Oven'),(5,2,'T','Donut Pan'),(5,3,'D','Sandwich Dish'),(5,4,'D','Donut Dish'),(5,5,'I','Bun'),
 (5,6,'I','Donut'),(5,7,'I','Salad'),(5,8,'I','Meat'),(5,9,'I','Soda'),(5,10,'T','Soda Machine'),
 (5,11,'I','Cheese'),(5,12,'I','Tomato'),(5,13,'T','Soup Machine'),(5,14,'I','Soup'),
 (6,1,'T','Rice Pan'),(6,2,'T','Soup Pan'),(6,3,'I','Soup'),(6,4,'D','Sushi Dish'),(6,5,'I','Rice'),
 (6,6,'I','Seaweed'),(6,7,'I','Tuna'),(6,8,'I','Salmon'),(6,9,'I','Avocado'),(6,10,'I','Wasabi'),
 (6,11,'I','Ginger'),(6,12,'I','Onion'),(6,13,'I','Tea'),(6,14,'T','Tea Machine'),
 (7,1,'T','Pizza Oven'),(7,2,'D','Pizza Dish'),(7,3,'I','Pizza Base'),(7,4,'I','Mozzarella'),(7,5,'I','Peppers'),
 (7,6,'I','Sauce'),(7,7,'I','Soda'),(7,8,'T','Soda Machine'),(7,9,'I','Pepperoni'),(7,10,'I','Mushrooms'),
 (7,11,'T','Chicken Machine'),(7,12,'I','Chicken'),
 (8,1,'T','Fish Pan'),(8,2,'T','Lobster Pan'),(8,3,'D','Fish Plate'),(8,4,'D','Lobster Plate'),(8,5,'I','Fish'),
 (8,6,'I','Lobster'),(8,7,'I','Salad'),(8,8,'I','Fish Sauce'),(8,9,'I','Cola'),(8,10,'T','Cola Machine'),
 (8,11,'I','Lemon'),(8,12,'I','Lettuce'),(8,13,'T','Soup Machine'),(8,14,'I','Soup'),
 (9,1,'T','Waffle Pan'),(9,2,'I','Waffle'),(9,3,'I','Sauce'),(9,4,'I','Cherry'),(9,5,'I','Waffle Cream'),
 (9,6,'D','Waffle Dish'),(9,7,'T','Cookie Pan'),(9,8,'D','Cookie Dish'),(9,9,'I','Cookie Dough'),(9,10,'I','Cookie Cream'),
 (9,11,'I','Chocolate'),(9,12,'I','Sprinkles'),(9,13,'T','Beer Machine'),(9,14,'I','Beer');

CREATE TEMP TABLE Upgrade AS
SELECT p.R, p.IdProduct, k.N AS Rank,
 CASE p.Kind WHEN 'T' THEN 6 - k.N WHEN 'D' THEN k.N ELSE (k.N > 0) * (3 + 2*k.N) END AS Value,
 r.FirstLevel + 3*(max(k.N, 1) - 1) AS LevelUnlock,
 p.Name,
 k.N * CASE p.Kind WHEN 'I' THEN 100 ELSE 300 END * p.R AS PriceCoin,
 10*(k.N = 3 AND p.R <> 9) AS PriceGem,
 (p.IdProduct = 1 AND k.N = 2) AS Recoment
FROM Product p JOIN Restaurant r ON r.R = p.R JOIN Seq k ON k.N BETWEEN 0 AND 4
ORDER BY p.R, p.IdProduct, k.N;

CREATE TABLE UpgradeBurger   (IdProduct INTEGER, Rank INTEGER, Value INTEGER, LevelUnlock INTEGER, Name TEXT, PriceCoin INTEGER, PriceGem INTEGER, Recoment INTEGER, PRIMARY KEY (IdProduct, Rank));
CREATE TABLE UpgradeCakeShop (IdProduct INTEGER, Rank INTEGER, Value INTEGER, LevelUnlock INTEGER, Name TEXT, PriceCoin INTEGER, PriceGem INTEGER, Recoment INTEGER, PRIMARY KEY (IdProduct, Rank));
CREATE TABLE UpgradeMexican  (IdProduct INTEGER, Rank INTEGER, Value INTEGER, LevelUnlock INTEGER, Name TEXT, PriceCoin INTEGER, PriceGem INTEGER, Recoment INTEGER, PRIMARY KEY (IdProduct, Rank));
CREATE TABLE UpgradeDonut    (IdProduct INTEGER, Rank INTEGER, Value INTEGER, LevelUnlock INTEGER, Name TEXT, PriceCoin INTEGER, PriceGem INTEGER, Recoment INTEGER, PRIMARY KEY (IdProduct, Rank));
CREATE TABLE UpgradeSubway   (IdProduct INTEGER, Rank INTEGER, Value INTEGER, LevelUnlock INTEGER, Name TEXT, PriceCoin INTEGER, PriceGem INTEGER, Recoment INTEGER, PRIMARY KEY (IdProduct, Rank));
CREATE TABLE UpgradeSushi    (IdProduct INTEGER, Rank INTEGER, Value INTEGER, LevelUnlock INTEGER, Name TEXT, PriceCoin INTEGER, PriceGem INTEGER, Recoment INTEGER, PRIMARY KEY (IdProduct, Rank));
CREATE TABLE UpgradePizza    (IdProduct INTEGER, Rank INTEGER, Value INTEGER, LevelUnlock INTEGER, Name TEXT, PriceCoin INTEGER, PriceGem INTEGER, Recoment INTEGER, PRIMARY KEY (IdProduct, Rank));
CREATE TABLE UpgradeSeafood  (IdProduct INTEGER, Rank INTEGER, Value INTEGER, LevelUnlock INTEGER, Name TEXT, PriceCoin INTEGER, PriceGem INTEGER, Recoment INTEGER, PRIMARY KEY (IdProduct, Rank));
CREATE TABLE UpgradeIceCream (IdProduct INTEGER, Rank INTEGER, Value INTEGER, LevelUnlock INTEGER, Name TEXT, PriceCoin INTEGER, PriceGem INTEGER, Recoment INTEGER, PRIMARY KEY (IdProduct, Rank));
INSERT INTO UpgradeBurger   SELECT IdProduct, Rank, Value, LevelUnlock, Name, PriceCoin, PriceGem, Recoment FROM Upgrade WHERE R = 1;
INSERT INTO UpgradeCakeShop SELECT IdProduct, Rank, Value, LevelUnlock, Name, PriceCoin, PriceGem, Recoment FROM Upgrade WHERE R = 2;
INSERT INTO UpgradeMexican  SELECT IdProduct, Rank, Value, LevelUnlock, Name, PriceCoin, PriceGem, Recoment FROM Upgrade WHERE R = 3;
INSERT INTO UpgradeDonut    SELECT IdProduct, Rank, Value, LevelUnlock, Name, PriceCoin, PriceGem, Recoment FROM Upgrade WHERE R = 4;
INSERT INTO UpgradeSubway   SELECT IdProduct, Rank, Value, LevelUnlock, Name, PriceCoin, PriceGem, Recoment FROM Upgrade WHERE R = 5;
INSERT INTO UpgradeSushi    SELECT IdProduct, Rank, Value, LevelUnlock, Name, PriceCoin, PriceGem, Recoment FROM Upgrade WHERE R = 6;
INSERT INTO UpgradePizza    SELECT IdProduct, Rank, Value, LevelUnlock, Name, PriceCoin, PriceGem, Recoment FROM Upgrade WHERE R = 7;
INSERT INTO UpgradeSeafood  SELECT IdProduct, Rank, Value, LevelUnlock, Name, PriceCoin, PriceGem, Recoment FROM Upgrade WHERE R = 8;
INSERT INTO UpgradeIceCream SELECT IdProduct, Rank, Value, LevelUnlock, Name, PriceCoin, PriceGem, Recoment FROM Upgrade WHERE R = 9;

-- ===================================================================================================
-- 4. Decorate<R>: ClickDecorate*.LoadPriceItem "where IdItem=<n>" fills Decorate*Data arrays of length 3 in
--  returned order (so exactly 3 rows, Rank 1..3, per IdItem, in Rank order: the primary key index returns
--  them so), and LoadPercentItem "where IdItem = 1 and Rank = 1" / "IdItem = 3 and Rank = 1".
--  IdItem 1..5 = LeftCounter, RightCounter, Table, Flower, Machine (ClickDecorateBurger.cs:345-364).
--  Ranks 1, 2 cost coins (500 * R * Rank), rank 3 costs gems (5 + 5*R). Skipping the build timer costs
--  2*Rank gems, the build takes Rank hours (TimeWait, DateTime.AddHours). Bonuses: +5 % gems per decorated
--  slot, +10 % coins when a slot has all 3 items, +2 % coins per item.
-- ===================================================================================================
CREATE TEMP TABLE Decorate AS
SELECT r.R, i.N AS IdItem, k.N AS Rank,
 CASE i.N WHEN 1 THEN 'Left Counter ' WHEN 2 THEN 'Right Counter ' WHEN 3 THEN 'Table ' WHEN 4 THEN 'Flower ' ELSE 'Machine ' END || k.N AS Name,
 CASE WHEN k.N = 3 THEN 0 ELSE 500 * r.R * k.N END AS PriceCoin,
 CASE WHEN k.N = 3 THEN 5 + 5 * r.R ELSE 0 END AS PriceGem,
 2 * k.N AS PriceTime, 5 AS PercentWisk, 10 AS PercentCoinAll, k.N AS TimeWait, 2 AS PercentCoinItem
FROM Restaurant r JOIN Seq i ON i.N BETWEEN 1 AND 5 JOIN Seq k ON k.N BETWEEN 1 AND 3
ORDER BY r.R, i.N, k.N;

CREATE TABLE DecorateBurger   (IdItem INTEGER, Rank INTEGER, Name TEXT, PriceCoin INTEGER, PriceGem INTEGER, PriceTime INTEGER, PercentWisk INTEGER, PercentCoinAll INTEGER, TimeWait INTEGER, PercentCoinItem INTEGER, PRIMARY KEY (IdItem, Rank));
CREATE TABLE DecorateCake     (IdItem INTEGER, Rank INTEGER, Name TEXT, PriceCoin INTEGER, PriceGem INTEGER, PriceTime INTEGER, PercentWisk INTEGER, PercentCoinAll INTEGER, TimeWait INTEGER, PercentCoinItem INTEGER, PRIMARY KEY (IdItem, Rank));
CREATE TABLE DecorateMexican  (IdItem INTEGER, Rank INTEGER, Name TEXT, PriceCoin INTEGER, PriceGem INTEGER, PriceTime INTEGER, PercentWisk INTEGER, PercentCoinAll INTEGER, TimeWait INTEGER, PercentCoinItem INTEGER, PRIMARY KEY (IdItem, Rank));
CREATE TABLE DecorateDonut    (IdItem INTEGER, Rank INTEGER, Name TEXT, PriceCoin INTEGER, PriceGem INTEGER, PriceTime INTEGER, PercentWisk INTEGER, PercentCoinAll INTEGER, TimeWait INTEGER, PercentCoinItem INTEGER, PRIMARY KEY (IdItem, Rank));
CREATE TABLE DecorateSubway   (IdItem INTEGER, Rank INTEGER, Name TEXT, PriceCoin INTEGER, PriceGem INTEGER, PriceTime INTEGER, PercentWisk INTEGER, PercentCoinAll INTEGER, TimeWait INTEGER, PercentCoinItem INTEGER, PRIMARY KEY (IdItem, Rank));
CREATE TABLE DecorateSushi    (IdItem INTEGER, Rank INTEGER, Name TEXT, PriceCoin INTEGER, PriceGem INTEGER, PriceTime INTEGER, PercentWisk INTEGER, PercentCoinAll INTEGER, TimeWait INTEGER, PercentCoinItem INTEGER, PRIMARY KEY (IdItem, Rank));
CREATE TABLE DecoratePizza    (IdItem INTEGER, Rank INTEGER, Name TEXT, PriceCoin INTEGER, PriceGem INTEGER, PriceTime INTEGER, PercentWisk INTEGER, PercentCoinAll INTEGER, TimeWait INTEGER, PercentCoinItem INTEGER, PRIMARY KEY (IdItem, Rank));
CREATE TABLE DecorateSeafood  (IdItem INTEGER, Rank INTEGER, Name TEXT, PriceCoin INTEGER, PriceGem INTEGER, PriceTime INTEGER, PercentWisk INTEGER, PercentCoinAll INTEGER, TimeWait INTEGER, PercentCoinItem INTEGER, PRIMARY KEY (IdItem, Rank));
CREATE TABLE DecorateIceCream (IdItem INTEGER, Rank INTEGER, Name TEXT, PriceCoin INTEGER, PriceGem INTEGER, PriceTime INTEGER, PercentWisk INTEGER, PercentCoinAll INTEGER, TimeWait INTEGER, PercentCoinItem INTEGER, PRIMARY KEY (IdItem, Rank));
INSERT INTO DecorateBurger   SELECT IdItem, Rank, Name, PriceCoin, PriceGem, PriceTime, PercentWisk, PercentCoinAll, TimeWait, PercentCoinItem FROM Decorate WHERE R = 1;
INSERT INTO DecorateCake     SELECT IdItem, Rank, Name, PriceCoin, PriceGem, PriceTime, PercentWisk, PercentCoinAll, TimeWait, PercentCoinItem FROM Decorate WHERE R = 2;
INSERT INTO DecorateMexican  SELECT IdItem, Rank, Name, PriceCoin, PriceGem, PriceTime, PercentWisk, PercentCoinAll, TimeWait, PercentCoinItem FROM Decorate WHERE R = 3;
INSERT INTO DecorateDonut    SELECT IdItem, Rank, Name, PriceCoin, PriceGem, PriceTime, PercentWisk, PercentCoinAll, TimeWait, PercentCoinItem FROM Decorate WHERE R = 4;
INSERT INTO DecorateSubway   SELECT IdItem, Rank, Name, PriceCoin, PriceGem, PriceTime, PercentWisk, PercentCoinAll, TimeWait, PercentCoinItem FROM Decorate WHERE R = 5;
INSERT INTO DecorateSushi    SELECT IdItem, Rank, Name, PriceCoin, PriceGem, PriceTime, PercentWisk, PercentCoinAll, TimeWait, PercentCoinItem FROM Decorate WHERE R = 6;
INSERT INTO DecoratePizza    SELECT IdItem, Rank, Name, PriceCoin, PriceGem, PriceTime, PercentWisk, PercentCoinAll, TimeWait, PercentCoinItem FROM Decorate WHERE R = 7;
INSERT INTO DecorateSeafood  SELECT IdItem, Rank, Name, PriceCoin, PriceGem, PriceTime, PercentWisk, PercentCoinAll, TimeWait, PercentCoinItem FROM Decorate WHERE R = 8;
INSERT INTO DecorateIceCream SELECT IdItem, Rank, Name, PriceCoin, PriceGem, PriceTime, PercentWisk, PercentCoinAll, TimeWait, PercentCoinItem FROM Decorate WHERE R = 9;

-- ===================================================================================================
-- 5. GiftBoxDecorate: UIDecorateControl.LoadGiftBox (UIDecorateControl.cs:383-396), the reward for a fully
--  decorated restaurant. IdRestaurant 1 Burger, 2 Cake, 3 Sushi, 4 Mexican, 5 Donut, 6 Subway, 7 Pizza,
--  8 Seafood, 9 IceCream (UIDecorateControl.cs:139-157). 1000*Id coins, 5*Id gems, one of each boost,
--  1 hour of infinite hearts (HeartHours * 3600 s).
-- ===================================================================================================
CREATE TABLE GiftBoxDecorate (IdRestaurant INTEGER PRIMARY KEY, Coin INTEGER, Gem INTEGER, BoostIce INTEGER, BoostLollipop INTEGER,
 BoostServe INTEGER, BoostPan INTEGER, BoostX2 INTEGER, BoostTime INTEGER, HeartHours INTEGER);
INSERT INTO GiftBoxDecorate SELECT N, 1000*N, 5*N, 1, 1, 1, 1, 1, 1, 1 FROM Seq WHERE N BETWEEN 1 AND 9;

-- ===================================================================================================
-- 6. Achivement (sic): AchievementController.cs:26 (where TypeAchievement=@type, type = enum index + 1)
--  and AchievementData.cs:60 (TypeAchievement 1..61). Name and Content hold the localization keys that
--  AchievementData uses (AchiNameType<i>, AchiContentType<i>). Level1..3 = score needed for tier 1..3,
--  Reward1..3 = gems, Goal1..3 = first argument of the content text.
--  Default: levels 5, 20, 50, rewards 2, 5, 10, goals = levels.
--  Type41..49 (levels of restaurant 1..9 with at least <tier> stars, AchievementControl.cs:610-680):
--   levels = the restaurant's number of levels, goals = 1, 2, 3 stars.
--  Type51 (reach endless stage goal, AchievementControl.cs:446-456): goals = stages 3, 5, 7, levels 1, 2, 3.
-- ===================================================================================================
CREATE TABLE Achivement (TypeAchievement INTEGER PRIMARY KEY, Name TEXT, Content TEXT,
 Level1 INTEGER, Level2 INTEGER, Level3 INTEGER, Reward1 INTEGER, Reward2 INTEGER, Reward3 INTEGER,
 Goal1 INTEGER, Goal2 INTEGER, Goal3 INTEGER);
INSERT INTO Achivement
SELECT a.N, 'AchiNameType' || a.N, 'AchiContentType' || a.N,
 CASE WHEN r.R IS NOT NULL THEN r.LastLevel - r.FirstLevel + 1 WHEN a.N = 51 THEN 1 ELSE 5 END,
 CASE WHEN r.R IS NOT NULL THEN r.LastLevel - r.FirstLevel + 1 WHEN a.N = 51 THEN 2 ELSE 20 END,
 CASE WHEN r.R IS NOT NULL THEN r.LastLevel - r.FirstLevel + 1 WHEN a.N = 51 THEN 3 ELSE 50 END,
 2, 5, 10,
 CASE WHEN r.R IS NOT NULL THEN 1 WHEN a.N = 51 THEN 3 ELSE 5 END,
 CASE WHEN r.R IS NOT NULL THEN 2 WHEN a.N = 51 THEN 5 ELSE 20 END,
 CASE WHEN r.R IS NOT NULL THEN 3 WHEN a.N = 51 THEN 7 ELSE 50 END
FROM Seq a LEFT JOIN Restaurant r ON r.R = a.N - 40
WHERE a.N BETWEEN 1 AND 61 ORDER BY a.N;

-- ===================================================================================================
-- 7. DailyTask: DailyData.cs:40 (ID 1..59) and DailyTaskController.cs:23 (where ID=@id).
--  Two families of tasks, each in three tiers (the pools of DailyTaskControl.cs:105-107):
--   IDs 1..26: kind (ID-1) mod 9, tier (ID-1)/9 (1..9 easy, 10..18 normal, 19..26 hard).
--   IDs 27..59: kind (ID-27) mod 11, tier (ID-27)/11 (27..37 easy, 38..48 normal, 49..59 hard),
--    kind 0 = finish levels without failing, kind 1 = reach endless stage Level1 (DailyTaskControl.cs:640-656),
--    kinds 2..10 = serve dishes in endless mode (IsEndless = 1 for kinds 1..10).
--  Level2 (goal count) = 5, 10, 20 by tier, 1 for the stage tasks, 1..3 for the no-fail tasks, 1 for task 8
--  (spin the wheel: only the day's video spin counts it, WheelScene.OnStartSpinWheel).
--  Level1 = the stage (2, 4, 6) for the stage tasks, else Level2 (1 for task 8).
--  Rewards by tier: gems 1/2/3, coins 100/200/300, boost 0/1/1, tickets 0/0/1.
--  ExcludeID: an easy task excludes the same kind in the normal and hard tiers, a normal task the same kind
--  in the hard tier, a hard task nothing ("0"). UnlockAt = 1, except 251 (past the last level, so never drawn)
--  for 6, 15 (kind 5 below hard), 9, 18 (kind 8) and 26 (kind 7 hard): no code raises them or names what they count.
-- ===================================================================================================
CREATE TEMP TABLE Daily AS
SELECT N AS ID,
 CASE WHEN N < 27 THEN (N-1) % 9 ELSE (N-27) % 11 END AS Kind,
 CASE WHEN N < 27 THEN (N-1) / 9 ELSE (N-27) / 11 END AS Tier,
 CASE WHEN N < 27 THEN 9 ELSE 11 END AS Step,
 (N >= 27) AS Fam2
FROM Seq WHERE N BETWEEN 1 AND 59;

CREATE TABLE DailyTask (ID INTEGER PRIMARY KEY, Name TEXT, Level1 INTEGER, RewardWhisk INTEGER, RewardCoin INTEGER,
 RewardBoost INTEGER, RewardTicket INTEGER, Level2 INTEGER, ExcludeID TEXT, UnlockAt INTEGER, IsEndless INTEGER);
INSERT INTO DailyTask
SELECT ID, 'DailyGoalType' || ID,
 CASE WHEN ID = 8 THEN 1 WHEN Fam2 AND Kind = 1 THEN 2 + 2*Tier WHEN Fam2 AND Kind = 0 THEN 1 + Tier ELSE CASE Tier WHEN 0 THEN 5 WHEN 1 THEN 10 ELSE 20 END END,
 1 + Tier, 100 * (1 + Tier), (Tier >= 1), (Tier = 2),
 CASE WHEN ID = 8 OR (Fam2 AND Kind = 1) THEN 1 WHEN Fam2 AND Kind = 0 THEN 1 + Tier ELSE CASE Tier WHEN 0 THEN 5 WHEN 1 THEN 10 ELSE 20 END END,
 CASE Tier WHEN 0 THEN (ID + Step) || ',' || (ID + 2*Step) WHEN 1 THEN CAST(ID + Step AS TEXT) ELSE '0' END,
 CASE WHEN ID IN (6, 9, 15, 18, 26) THEN 251 ELSE 1 END,
 (Fam2 AND Kind >= 1)
FROM Daily ORDER BY ID;

-- ===================================================================================================
-- 8. DailyBonus: DailyBonus.cs:70 (where LEVEL ='1'). Day 1..7 rewards as the code's defaults
--  (DailyBonus.cs:62-68): 250 coins, 500 coins, 1 cupcake, 3 double coins, 3 stop time, 2 serve fast, 1 ticket.
-- ===================================================================================================
CREATE TABLE DailyBonus (LEVEL INTEGER PRIMARY KEY, Day1 INTEGER, Day2 INTEGER, Day3 INTEGER, Day4 INTEGER, Day5 INTEGER, Day6 INTEGER, Day7 INTEGER);
INSERT INTO DailyBonus VALUES (1, 250, 500, 1, 3, 3, 2, 1);

-- ===================================================================================================
-- 9. SpinWheel: LoadData.cs:633 (SELECT PriceGem ... WHERE Item=@item), :667 and :715 (select *, cols 2, 4),
--  :1424 (col 1). Item names from LoadData.onGetColumn/OnGetRewardItem. Reward = amount given
--  (WheelScene.cs:209-264: Coins and Heart give endless tickets, TryAgain coins, Gems and Get1Gem gems,
--  the rest boosts). PriceGem = gems for paid spin n, read from row onGetColumn(n), n = 1..5.
--  Probability = weight of the segment (SpinWheel.SetAngle), WheelProb the same weights.
-- ===================================================================================================
CREATE TABLE SpinWheel (Item TEXT PRIMARY KEY, WheelProb INTEGER, Reward INTEGER, PriceGem INTEGER, Probability INTEGER);
INSERT INTO SpinWheel VALUES
 ('Coins', 15, 1, 1, 15), ('Gems', 5, 5, 2, 5), ('TryAgain', 20, 100, 3, 20), ('Teflon', 10, 1, 4, 10),
 ('EcoBooster', 10, 1, 5, 10), ('InstantCook', 10, 1, 0, 10), ('Heart', 5, 3, 0, 5), ('FreeSpin', 10, 1, 0, 10),
 ('Get1Gem', 15, 1, 0, 15);

-- ===================================================================================================
-- 10. SingleParams: LoadData.cs:1406, :1442 (Level=1) and :1466 (Level=2). Row 1: combo time 3 s, an ad
--  every 300 s, 5 rewarded ads a day, combo x3/x4/x5 rewards 10/20/30 coins. Row 2: NumberWatchAds holds
--  num_click_comingSoon (3). Columns 1 and 3 are not read.
-- ===================================================================================================
CREATE TABLE SingleParams (Level INTEGER PRIMARY KEY, Name TEXT, TimeCombo REAL, Unused3 INTEGER, TimeDelayWatchAds INTEGER,
 NumberWatchAds INTEGER, RewardCombo3 INTEGER, RewardCombo4 INTEGER, RewardCombo5 INTEGER);
INSERT INTO SingleParams VALUES (1, 'Params', 3.0, 0, 300, 5, 10, 20, 30), (2, 'ComingSoon', 0.0, 0, 0, 3, 0, 0, 0);

-- ===================================================================================================
-- 11. CoinsGems: LoadData.cs:1481 (where Pack=@pack): coins and gems of the coin and gem packs,
--  named after the IAPType members (IAPItem.cs).
-- ===================================================================================================
CREATE TABLE CoinsGems (Pack TEXT PRIMARY KEY, Coin INTEGER, Gem INTEGER);
INSERT INTO CoinsGems VALUES
 ('IAP_25_GEMS', 0, 25), ('IAP_45_GEMS', 0, 45), ('IAP_100_GEMS', 0, 100),
 ('IAP_2500_COINS', 2500, 0), ('IAP_4500_COINS', 4500, 0), ('IAP_10000_COINS', 10000, 0);

-- ===================================================================================================
-- 12. EndlessReward<R>: RewardEndlessMap.cs:120 ("select * from 'EndlessReward' + SupportEndless.CheckNameRestaurant()
--  ... where Level=@level", Level "1".."7"). The suffix is the restaurant's GamePlay suffix.
--  Stage L: coins 100*L + 50*(R-1), L gems, a happy hour from stage 3, a lollipop from 5, groceries from 6,
--  a ticket and +10 % of the run's coins at stage 7 (RewardEndlessMap.cs:45-52).
-- ===================================================================================================
CREATE TEMP TABLE Endless AS
SELECT r.R, s.N AS Level, 100*s.N + 50*(r.R-1) AS Coin, s.N AS Gem, (s.N >= 3) AS HappyHour, (s.N >= 5) AS Lollipop,
 (s.N >= 6) AS Groceries, (s.N = 7) AS Ticket, 10*(s.N = 7) AS PercentCoin
FROM Restaurant r JOIN Seq s ON s.N BETWEEN 1 AND 7 ORDER BY r.R, s.N;

CREATE TABLE EndlessRewardBurger   (Level INTEGER PRIMARY KEY, Coin INTEGER, Gem INTEGER, HappyHour INTEGER, Lollipop INTEGER, Groceries INTEGER, Ticket INTEGER, PercentCoin INTEGER);
CREATE TABLE EndlessRewardCakeShop (Level INTEGER PRIMARY KEY, Coin INTEGER, Gem INTEGER, HappyHour INTEGER, Lollipop INTEGER, Groceries INTEGER, Ticket INTEGER, PercentCoin INTEGER);
CREATE TABLE EndlessRewardMexican  (Level INTEGER PRIMARY KEY, Coin INTEGER, Gem INTEGER, HappyHour INTEGER, Lollipop INTEGER, Groceries INTEGER, Ticket INTEGER, PercentCoin INTEGER);
CREATE TABLE EndlessRewardDonut    (Level INTEGER PRIMARY KEY, Coin INTEGER, Gem INTEGER, HappyHour INTEGER, Lollipop INTEGER, Groceries INTEGER, Ticket INTEGER, PercentCoin INTEGER);
CREATE TABLE EndlessRewardSubway   (Level INTEGER PRIMARY KEY, Coin INTEGER, Gem INTEGER, HappyHour INTEGER, Lollipop INTEGER, Groceries INTEGER, Ticket INTEGER, PercentCoin INTEGER);
CREATE TABLE EndlessRewardSushi    (Level INTEGER PRIMARY KEY, Coin INTEGER, Gem INTEGER, HappyHour INTEGER, Lollipop INTEGER, Groceries INTEGER, Ticket INTEGER, PercentCoin INTEGER);
CREATE TABLE EndlessRewardPizza    (Level INTEGER PRIMARY KEY, Coin INTEGER, Gem INTEGER, HappyHour INTEGER, Lollipop INTEGER, Groceries INTEGER, Ticket INTEGER, PercentCoin INTEGER);
CREATE TABLE EndlessRewardSeafood  (Level INTEGER PRIMARY KEY, Coin INTEGER, Gem INTEGER, HappyHour INTEGER, Lollipop INTEGER, Groceries INTEGER, Ticket INTEGER, PercentCoin INTEGER);
CREATE TABLE EndlessRewardIceCream (Level INTEGER PRIMARY KEY, Coin INTEGER, Gem INTEGER, HappyHour INTEGER, Lollipop INTEGER, Groceries INTEGER, Ticket INTEGER, PercentCoin INTEGER);
INSERT INTO EndlessRewardBurger   SELECT Level, Coin, Gem, HappyHour, Lollipop, Groceries, Ticket, PercentCoin FROM Endless WHERE R = 1;
INSERT INTO EndlessRewardCakeShop SELECT Level, Coin, Gem, HappyHour, Lollipop, Groceries, Ticket, PercentCoin FROM Endless WHERE R = 2;
INSERT INTO EndlessRewardMexican  SELECT Level, Coin, Gem, HappyHour, Lollipop, Groceries, Ticket, PercentCoin FROM Endless WHERE R = 3;
INSERT INTO EndlessRewardDonut    SELECT Level, Coin, Gem, HappyHour, Lollipop, Groceries, Ticket, PercentCoin FROM Endless WHERE R = 4;
INSERT INTO EndlessRewardSubway   SELECT Level, Coin, Gem, HappyHour, Lollipop, Groceries, Ticket, PercentCoin FROM Endless WHERE R = 5;
INSERT INTO EndlessRewardSushi    SELECT Level, Coin, Gem, HappyHour, Lollipop, Groceries, Ticket, PercentCoin FROM Endless WHERE R = 6;
INSERT INTO EndlessRewardPizza    SELECT Level, Coin, Gem, HappyHour, Lollipop, Groceries, Ticket, PercentCoin FROM Endless WHERE R = 7;
INSERT INTO EndlessRewardSeafood  SELECT Level, Coin, Gem, HappyHour, Lollipop, Groceries, Ticket, PercentCoin FROM Endless WHERE R = 8;
INSERT INTO EndlessRewardIceCream SELECT Level, Coin, Gem, HappyHour, Lollipop, Groceries, Ticket, PercentCoin FROM Endless WHERE R = 9;

DROP TABLE temp.Endless;
DROP TABLE temp.Daily;
DROP TABLE temp.Decorate;
DROP TABLE temp.Upgrade;
DROP TABLE temp.Product;
DROP TABLE temp.GamePlay;
DROP TABLE temp.Gp;
DROP TABLE temp.Lvl;
DROP TABLE temp.Lv;
DROP TABLE temp.Seq;
DROP TABLE temp.Restaurant;

COMMIT;
