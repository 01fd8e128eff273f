-- Schema of the program's online service (MainWindow.connString), for MySQL or MariaDB.
-- The program reads these tables with SELECT * and by column index, so the column order matters.
CREATE DATABASE IF NOT EXISTS teamtelemetry;
USE teamtelemetry;

-- [2] userId, [4] user name (FriendsAdd, getUserName)
CREATE TABLE IF NOT EXISTS `User` (
    id BIGINT NOT NULL AUTO_INCREMENT,
    dateEntered DATETIME,
    userId BIGINT UNSIGNED NOT NULL,
    userKey VARCHAR(50),
    userName VARCHAR(50),
    PRIMARY KEY (id)
) ENGINE=InnoDB;

-- [2] requester, [3] other user, [4] status: 1 pending, 3 friends, 4 blocked by the requester, 5 blocked by the other user
CREATE TABLE IF NOT EXISTS Friends (
    id BIGINT NOT NULL AUTO_INCREMENT,
    dateEntered DATETIME,
    userFirstId BIGINT UNSIGNED NOT NULL,
    userSecondId BIGINT UNSIGNED NOT NULL,
    friendStatus INT,
    PRIMARY KEY (id)
) ENGINE=InnoDB;

-- [1] date yyyyMMdd, [5] driver or session name, [6] car, [7] lap time (s), [8]-[10] sectors (s)
CREATE TABLE IF NOT EXISTS Laptimes (
    id BIGINT NOT NULL AUTO_INCREMENT,
    date VARCHAR(8),
    userId BIGINT UNSIGNED NOT NULL,
    track VARCHAR(30),
    Session VARCHAR(20),
    driverName VARCHAR(50),
    car VARCHAR(50),
    lapTime DOUBLE,
    S1 DOUBLE,
    S2 DOUBLE,
    S3 DOUBLE,
    PRIMARY KEY (id)
) ENGINE=InnoDB;

-- Names published in a multiplayer session: [4] driverID, [5] abbreviation, [6] name
CREATE TABLE IF NOT EXISTS Multiplayer_V2 (
    session BIGINT UNSIGNED NOT NULL,
    dateEntered DATETIME,
    racenumber INT,
    nation INT,
    driverID INT,
    driverAbrv VARCHAR(10),
    driverName VARCHAR(50)
) ENGINE=InnoDB;
