-- Base schema of the program's database, applied by ServerManager each time it starts the server
-- (every statement is idempotent). Written from the entity classes in src/TestCentre (their
-- Table/Column names; a class without a Table attribute gives its own name). Strings may be NULL
-- (EF writes NULL for unset strings); a case-insensitive collation makes the code's
-- case-insensitive comparisons hold, since EF drops StringComparison.OrdinalIgnoreCase.

CREATE TABLE IF NOT EXISTS `settings` (
  `id` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `key` VARCHAR(255) NULL,
  `value` TEXT NULL,
  `update_date` INT NOT NULL DEFAULT 0,
  KEY `ix_key` (`key`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- One row, so that SettingsCache.LoadSettings finds the table filled and the server goes online.
INSERT INTO `settings` (`key`, `value`, `update_date`)
SELECT '__install__', UNIX_TIMESTAMP(), UNIX_TIMESTAMP() FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM `settings`);

CREATE TABLE IF NOT EXISTS `candidate_info` (
  `Id` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `Regno` VARCHAR(255) NULL,
  `Name` VARCHAR(255) NULL,
  `Email` VARCHAR(255) NULL,
  `Phone` VARCHAR(255) NULL,
  `entry_date` INT NOT NULL DEFAULT 0,
  `Photo` LONGTEXT NULL,
  `class_name` VARCHAR(255) NULL,
  `telegram_id` VARCHAR(255) NULL,
  KEY `ix_regno` (`Regno`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

CREATE TABLE IF NOT EXISTS `test_info` (
  `Id` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `Code` VARCHAR(255) NULL,
  `Regno` VARCHAR(255) NULL,
  `content_code` VARCHAR(255) NULL,
  `Subjects` TEXT NULL,
  `Seasons` TEXT NULL,
  `question_numbers` TEXT NULL,
  `Duration` INT NOT NULL DEFAULT 0,
  `shuffle_question` INT NOT NULL DEFAULT 0,
  `shuffle_option` INT NOT NULL DEFAULT 0,
  `batch_no` VARCHAR(255) NULL,
  `start_date` INT NOT NULL DEFAULT 0,
  `Deadline` INT NOT NULL DEFAULT 0,
  `Status` VARCHAR(255) NULL,
  `License` VARCHAR(255) NULL,
  `Mode` VARCHAR(255) NULL,
  `Accreditation` TEXT NULL,
  `Accredited` INT NOT NULL DEFAULT 0,
  `posted_online` INT NOT NULL DEFAULT 0,
  `last_device_code` VARCHAR(255) NULL,
  `update_date` INT NOT NULL DEFAULT 0,
  `entry_date` INT NOT NULL DEFAULT 0,
  KEY `ix_code` (`Code`), KEY `ix_regno` (`Regno`), KEY `ix_entry_date` (`entry_date`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

CREATE TABLE IF NOT EXISTS `result_info` (
  `Id` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `Regno` VARCHAR(255) NULL,
  `test_code` VARCHAR(255) NULL,
  `class_name` VARCHAR(255) NULL,
  `batch_no` VARCHAR(255) NULL,
  `Data` LONGTEXT NULL,
  `malpractice_count` INT NOT NULL DEFAULT 0,
  `Source` VARCHAR(255) NULL,
  `device_code` VARCHAR(255) NULL,
  `entry_date` INT NOT NULL DEFAULT 0,
  `Encrypted` INT NOT NULL DEFAULT 1,
  `Malpractices` LONGTEXT NULL,
  KEY `ix_test_code` (`test_code`), KEY `ix_regno` (`Regno`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

CREATE TABLE IF NOT EXISTS `scorecard_table` (
  `Id` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `Code` VARCHAR(255) NULL,
  `Regno` VARCHAR(255) NULL,
  `content_code` VARCHAR(255) NULL,
  `Subject` TEXT NULL,
  `Season` TEXT NULL,
  `batch_no` VARCHAR(255) NULL,
  `start_date` INT NOT NULL DEFAULT 0,
  `Deadline` INT NOT NULL DEFAULT 0,
  `Status` VARCHAR(255) NULL,
  `update_date` INT NOT NULL DEFAULT 0,
  `entry_date` INT NOT NULL DEFAULT 0,
  `class_name` VARCHAR(255) NULL,
  `License` VARCHAR(255) NULL,
  `Encrypted` INT NOT NULL DEFAULT 1,
  `Result` LONGTEXT NULL,
  KEY `ix_code` (`Code`), KEY `ix_regno` (`Regno`), KEY `ix_entry_date` (`entry_date`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

CREATE TABLE IF NOT EXISTS `lecture_info` (
  `Id` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `Code` VARCHAR(255) NULL,
  `Regno` VARCHAR(255) NULL,
  `content_code` VARCHAR(255) NULL,
  `Subject` TEXT NULL,
  `License` VARCHAR(255) NULL,
  `soft_license` VARCHAR(255) NULL,
  `update_date` INT NOT NULL DEFAULT 0,
  `entry_date` INT NOT NULL DEFAULT 0,
  KEY `ix_code` (`Code`), KEY `ix_regno` (`Regno`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

CREATE TABLE IF NOT EXISTS `LectureActivityTable` (
  `Id` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `Regno` VARCHAR(255) NULL,
  `Subject` VARCHAR(255) NULL,
  `LectureCode` VARCHAR(255) NULL,
  `ContentCode` VARCHAR(255) NULL,
  `MaterialCode` VARCHAR(255) NULL,
  `MaterialType` VARCHAR(255) NULL,
  `TimeSpent` INT NOT NULL DEFAULT 0,
  `ActiveTimeSpent` INT NOT NULL DEFAULT 0,
  `ViewCount` INT NOT NULL DEFAULT 0,
  `CompletionLevel` INT NOT NULL DEFAULT 0,
  `StateData` LONGTEXT NULL,
  `UpdateDate` BIGINT NOT NULL DEFAULT 0,
  `EntryDate` BIGINT NOT NULL DEFAULT 0,
  KEY `ix_lecture` (`LectureCode`), KEY `ix_regno` (`Regno`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

CREATE TABLE IF NOT EXISTS `LectureTestTable` (
  `Id` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `Regno` VARCHAR(255) NULL,
  `LectureCode` VARCHAR(255) NULL,
  `ContentCode` VARCHAR(255) NULL,
  `MaterialCode` VARCHAR(255) NULL,
  `FirstScore` INT NOT NULL DEFAULT 0,
  `BestScore` INT NOT NULL DEFAULT 0,
  `LastDate` BIGINT NOT NULL DEFAULT 0,
  `EntryDate` BIGINT NOT NULL DEFAULT 0,
  KEY `ix_lecture` (`LectureCode`), KEY `ix_regno` (`Regno`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

CREATE TABLE IF NOT EXISTS `NotifyTable` (
  `Id` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `Hash` VARCHAR(255) NULL,
  `Title` TEXT NULL,
  `Body` LONGTEXT NULL,
  `Category` VARCHAR(255) NULL,
  `Action` LONGTEXT NULL,
  `Read` INT NOT NULL DEFAULT 0,
  `Deadline` BIGINT NOT NULL DEFAULT 0,
  `EntryDate` BIGINT NOT NULL DEFAULT 0
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

CREATE TABLE IF NOT EXISTS `device_info` (
  `Id` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `Name` VARCHAR(255) NULL,
  `unique_name` VARCHAR(255) NULL,
  `Category` VARCHAR(255) NULL,
  `seat_number` VARCHAR(255) NULL,
  `Code` VARCHAR(255) NULL,
  `Ip` VARCHAR(255) NULL,
  `last_test_code` VARCHAR(255) NULL,
  `last_regno` VARCHAR(255) NULL,
  `test_count` INT NOT NULL DEFAULT 0,
  `Data` LONGTEXT NULL,
  `Verified` INT NOT NULL DEFAULT 0,
  `ongoing_exam` INT NOT NULL DEFAULT 0,
  `update_date` INT NOT NULL DEFAULT 0,
  `entry_date` INT NOT NULL DEFAULT 0,
  KEY `ix_code` (`Code`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

CREATE TABLE IF NOT EXISTS `device_test_info` (
  `Id` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `Code` VARCHAR(255) NULL,
  `Regno` VARCHAR(255) NULL,
  `test_code` VARCHAR(255) NULL,
  `device_code` VARCHAR(255) NULL,
  `preview_count` INT NOT NULL DEFAULT 0,
  `start_count` INT NOT NULL DEFAULT 0,
  `logout_count` INT NOT NULL DEFAULT 0,
  `submit_count` INT NOT NULL DEFAULT 0,
  `update_date` INT NOT NULL DEFAULT 0,
  `entry_date` INT NOT NULL DEFAULT 0,
  KEY `ix_code` (`Code`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

CREATE TABLE IF NOT EXISTS `sms_template` (
  `Id` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `Name` VARCHAR(255) NULL,
  `Message` TEXT NULL,
  `entry_date` INT NOT NULL DEFAULT 0,
  `Sender` VARCHAR(255) NULL
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

CREATE TABLE IF NOT EXISTS `command_tab` (
  `Id` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `device_id` INT NOT NULL DEFAULT 0,
  `task_name` VARCHAR(255) NULL,
  `task_data` LONGTEXT NULL,
  `expiry_date` INT NOT NULL DEFAULT 0,
  `response_data` LONGTEXT NULL,
  `Status` VARCHAR(255) NULL,
  `update_date` INT NOT NULL DEFAULT 0,
  `entry_date` INT NOT NULL DEFAULT 0
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

CREATE TABLE IF NOT EXISTS `biometrics_info` (
  `Id` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `candidate_id` INT NOT NULL DEFAULT 0,
  `Type` VARCHAR(255) NULL,
  `Data` LONGTEXT NULL,
  `expiry_date` INT NOT NULL DEFAULT 0,
  `update_date` INT NOT NULL DEFAULT 0,
  `entry_date` INT NOT NULL DEFAULT 0
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

CREATE TABLE IF NOT EXISTS `accreditation_info` (
  `Id` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `test_id` INT NOT NULL DEFAULT 0,
  `Type` VARCHAR(255) NULL,
  `Data` LONGTEXT NULL,
  `Accredited` INT NOT NULL DEFAULT 0,
  `date_accredited` INT NOT NULL DEFAULT 0,
  `entry_date` INT NOT NULL DEFAULT 0
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;
